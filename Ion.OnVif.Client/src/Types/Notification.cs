using System.Xml;
using System.Xml.Serialization;
using Ion.OnVif.Client.Events;

namespace Ion.OnVif.Client
{
    // WS-BaseNotification (wsnt) types of the messages that PullMessages returns.

    [XmlType(Namespace = Namespaces.wsdl_Events_B_2)]
    public class TopicExpressionType
    {
        [XmlText]
        [XmlAnyElement]
        public XmlNode[] Any { get; set; }
        [XmlAttribute(DataType = "anyURI")]
        public string Dialect { get; set; }
    }

    /// <summary>
    /// Message holds the wsnt:Message element itself, so its InnerXml is the event payload.
    /// </summary>
    [XmlType(Namespace = Namespaces.wsdl_Events_B_2)]
    public class NotificationMessageHolderType
    {
        public EndpointReferenceType SubscriptionReference { get; set; }
        public TopicExpressionType Topic { get; set; }
        public EndpointReferenceType ProducerReference { get; set; }
        [XmlAnyElement("Message", Namespace = Namespaces.wsdl_Events_B_2)]
        public XmlElement Message { get; set; }
    }
}
