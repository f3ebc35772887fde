/*
 * XML shapes of the event-service calls: reading event properties, creating a pull-point
 * subscription, pulling messages, setting a synchronization point, renewing and unsubscribing.
 * Renew, Unsubscribe and their responses use the base-notification namespace, and every other
 * message uses the event-service namespace. XmlRoot has no name, so each root element takes its
 * class name. Classes without members stand for empty request or response bodies.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Ion.OnVif.Client.Events
{
    // Messages of the event service (tev) and of WS-BaseNotification (wsnt) that it uses.

    [XmlRoot(Namespace = Namespaces.wsdl_Events)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events)]
    public class GetEventProperties
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events)]
    public class GetEventPropertiesResponse
    {
        /// <summary>
        /// TopicSet is qualified with the topics namespace, not the event-service namespace of its
        /// parent.
        /// </summary>
        [XmlElement(Namespace = Namespaces.Topics)]
        public TopicSetType TopicSet { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events)]
    public class CreatePullPointSubscription
    {
        /// <summary>
        /// This is a plain string with no DataType, so the caller supplies the time text already
        /// formatted.
        /// </summary>
        public string InitialTerminationTime { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events)]
    public class CreatePullPointSubscriptionResponse
    {
        public EndpointReferenceType SubscriptionReference { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events_B_2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events_B_2)]
    public class Renew
    {
        public string TerminationTime { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events_B_2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events_B_2)]
    public class RenewResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events_B_2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events_B_2)]
    public class Unsubscribe
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events_B_2)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events_B_2)]
    public class UnsubscribeResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events)]
    public class SetSynchronizationPoint
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events)]
    public class SetSynchronizationPointResponse
    {
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events)]
    public class PullMessages
    {
        /// <summary>
        /// This is typed as xs:duration in XML but held as a string, so the caller formats it. For
        /// example, PT10S means ten seconds.
        /// </summary>
        [XmlElement(DataType = "duration")]
        public string Timeout { get; set; }
        /// <summary>
        /// As an int with no Specified flag, it is always written, and 0 is sent as 0 instead of
        /// being left out.
        /// </summary>
        public int MessageLimit { get; set; }
    }

    [XmlRoot(Namespace = Namespaces.wsdl_Events)]
    [XmlType(AnonymousType = true, Namespace = Namespaces.wsdl_Events)]
    public class PullMessagesResponse
    {
        /// <summary>
        /// The array is flat and in the base-notification namespace. Each NotificationMessage child
        /// adds one entry.
        /// </summary>
        [XmlElement("NotificationMessage", Namespace = Namespaces.wsdl_Events_B_2)]
        public NotificationMessageHolderType[] NotificationMessage { get; set; }
    }

    [XmlType(Namespace = Namespaces.Topics)]
    public class TopicSetType
    {
        /// <summary>
        /// XmlAnyElement keeps every topic child as raw XML, so topic trees of any shape load
        /// without a typed model.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = Namespaces.Addressing)]
    public class AttributedURIType
    {
        /// <summary>
        /// The URI is the element's own text content, not a child element.
        /// </summary>
        [XmlText(DataType = "anyURI")]
        public string Value { get; set; }
    }

    [XmlType(Namespace = Namespaces.Addressing)]
    public class ReferenceParametersType
    {
        /// <summary>
        /// Each reference parameter is kept as a raw element, whatever its name or namespace.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = Namespaces.Addressing)]
    public class EndpointReferenceType
    {
        /// <summary>
        /// The endpoint URI, read as element text through AttributedURIType.
        /// </summary>
        public AttributedURIType Address { get; set; }
        public ReferenceParametersType ReferenceParameters { get; set; }
    }
}
