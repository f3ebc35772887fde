/*
 * Maps the ONVIF event Message for XmlSerializer: Source, Key and Data item lists and an optional
 * extension as elements, with the time and property operation as attributes; MessageExtension
 * holds only open content.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class Message
    {
        public ItemList Source { get; set; }

        public ItemList Key { get; set; }

        public ItemList Data { get; set; }

        public MessageExtension Extension { get; set; }

        [XmlAttribute]
        public System.DateTime UtcTime { get; set; }

        [XmlAttribute]
        public PropertyOperation PropertyOperation { get; set; }

        /// <summary>
        /// Under XmlSerializer's Specified convention, PropertyOperation is written only when this
        /// is true, and reading sets it when the attribute is present.
        /// </summary>
        [XmlIgnore]
        public bool PropertyOperationSpecified { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class MessageExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
