/*
 * Holds a topic expression in the WS-Notification base namespace, together with its dialect
 * attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    [XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
    public class TopicExpressionType
    {
        /// <summary>
        /// XmlText with XmlAnyElement keeps mixed content: text and child elements land in one
        /// array in document order.
        /// </summary>
        [XmlText]
        [XmlAnyElement]
        public XmlNode[] Any { get; set; }

        [XmlAttribute]
        public string Dialect { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr { get; set; }
    }
}
