/*
 * Reads and writes one notification message by hand through IXmlSerializable. The subscription
 * reference, topic and producer reference are parsed into typed objects. The message body is kept
 * as a raw XmlElement. Reading strips the Message wrapper and keeps only its inner element, and
 * writing puts that wrapper back, so the body round-trips unchanged. The three named parts are
 * written in the same namespace literal. Unrecognized children are skipped and not kept.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Common
{
    [Serializable]
    public class NotificationMessageHolderType : IXmlSerializable
    {
        public EndpointReferenceType SubscriptionReference { get; set; }

        public TopicExpressionType Topic { get; set; }

        public EndpointReferenceType ProducerReference { get; set; }

        public XmlElement Message { get; set; }

        #region IXmlSerializable Members

        /// <summary>
        /// Returning null is the expected answer when an IXmlSerializable type supplies no schema
        /// of its own.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Moves past whitespace and declarations so the reader is on this element before its
            // children are visited.
            reader.MoveToContent();
            XmlMember.ReadContent(reader, child =>
            {
                // Children are matched on local name only; their namespace is not checked.
                switch (child.LocalName)
                {
                    case "SubscriptionReference":
                        SubscriptionReference = XmlMember.Read<EndpointReferenceType>(child);
                        break;
                    case "Topic":
                        Topic = XmlMember.Read<TopicExpressionType>(child);
                        break;
                    case "ProducerReference":
                        ProducerReference = XmlMember.Read<EndpointReferenceType>(child);
                        break;
                    case "Message":
                        // The Message wrapper is opened and its child is stored. If the callback
                        // runs for more than one child, each assignment replaces the last one, so
                        // only the final child remains.
                        XmlMember.ReadContent(child, message => Message = XmlMember.ReadElement(message));
                        break;
                    default:
                        // Unknown children are skipped entirely, since this type has no Any array
                        // to hold them.
                        child.Skip();
                        break;
                }
            });
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlMember.Write(writer, "SubscriptionReference", "http://docs.oasis-open.org/wsn/b-2", SubscriptionReference);
            XmlMember.Write(writer, "Topic", "http://docs.oasis-open.org/wsn/b-2", Topic);
            XmlMember.Write(writer, "ProducerReference", "http://docs.oasis-open.org/wsn/b-2", ProducerReference);
            // With a null Message, no Message element is written at all; otherwise the stored
            // element is wrapped again in a new Message element.
            if (Message != null)
            {
                writer.WriteStartElement("Message", "http://docs.oasis-open.org/wsn/b-2");
                Message.WriteTo(writer);
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
