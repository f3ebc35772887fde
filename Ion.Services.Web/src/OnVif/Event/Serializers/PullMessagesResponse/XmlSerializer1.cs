/*
 * Supplies a new PullMessagesResponse reader and writer each time the XmlSerializer base class
 * asks, so no reader state carries over between calls.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.PullMessagesResponse
{
    using System.Xml.Serialization;

    public abstract class XmlSerializer1 : XmlSerializer
    {
        protected override XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderPullMessagesResponse();
        }

        protected override XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterPullMessagesResponse();
        }
    }
}
