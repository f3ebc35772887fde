/*
 * Reads an ONVIF PullMessagesResponse by checking its root element and passing control to the
 * reader's entry method. Serializing hands the object to the matching writer's entry method.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessagesResponse
{
    using System.Xml;
    using System.Xml.Serialization;

    public sealed class PullMessagesResponseSerializer : XmlSerializer1
    {
        public override bool CanDeserialize(XmlReader xmlReader)
        {
            // A start element is accepted only with this exact name and namespace.
            return xmlReader.IsStartElement("PullMessagesResponse", "http://www.onvif.org/ver10/events/wsdl");
        }

        protected override object Deserialize(XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderPullMessagesResponse) reader).Read9_PullMessagesResponse();
        }

        protected override void Serialize(object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterPullMessagesResponse) writer).Write9_PullMessagesResponse(objectToSerialize);
        }
    }
}
