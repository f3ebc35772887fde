/*
 * Holds a topic set in the WS-Topics namespace: an optional documentation element plus any other
 * elements and attributes, kept as raw XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/t-1")]
    public class TopicSetType
    {
        /// <summary>
        /// The lower-case property name is also the element name the serializer uses.
        /// </summary>
        public Documentation documentation { get; set; }

        [XmlAnyElement]
        public XmlElement[] Any { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
