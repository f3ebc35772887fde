/*
 * Ties the GetVideoEncoderConfigurationResponse root element to its own reader and writer classes,
 * which the XmlSerializer1 base creates.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationResponse
{
    using System.Xml;
    using System.Xml.Serialization;

    public sealed class GetVideoEncoderConfigurationResponseSerializer : XmlSerializer1
    {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // Checks only the name and namespace of the current start element, not its content.
            return xmlReader.IsStartElement(@"GetVideoEncoderConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }

        /// <summary>
        /// The cast assumes the writer came from XmlSerializer1.CreateWriter; a writer of any other
        /// type throws InvalidCastException.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetVideoEncoderConfigurationResponse)writer).Write75_Item(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetVideoEncoderConfigurationResponse)reader).Read75_Item();
        }
    }
}
