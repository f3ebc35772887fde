/*
 * Reply shape for the event-properties call. Most elements sit in the events namespace, but
 * FixedTopicSet and TopicExpressionDialect are placed in the base-notification namespace and
 * TopicSet in the topics namespace. Each string array becomes repeated elements of its own name
 * with no wrapper, and a null array writes nothing.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Event
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/events/wsdl", IsNullable = false)]
    public class GetEventPropertiesResponse
    {
        [XmlElement("TopicNamespaceLocation")]
        public string[] TopicNamespaceLocation { get; set; }

        [XmlElement(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
        public bool FixedTopicSet { get; set; }

        [XmlElement(Namespace = "http://docs.oasis-open.org/wsn/t-1")]
        public TopicSetType TopicSet { get; set; }

        [XmlElement("TopicExpressionDialect", Namespace = "http://docs.oasis-open.org/wsn/b-2")]
        public string[] TopicExpressionDialect { get; set; }

        [XmlElement("MessageContentFilterDialect")]
        public string[] MessageContentFilterDialect { get; set; }

        [XmlElement("ProducerPropertiesFilterDialect")]
        public string[] ProducerPropertiesFilterDialect { get; set; }

        [XmlElement("MessageContentSchemaLocation")]
        public string[] MessageContentSchemaLocation { get; set; }

        /// <summary>
        /// Unknown elements found on read are kept here and written back on output.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
