/*
 * Supplies the reader and writer that the XmlSerializer base uses for this response. Each call
 * returns a new instance, so no reading or writing state is shared between operations.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationResponse
{
    using System.Xml.Serialization;

    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetVideoEncoderConfigurationResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetVideoEncoderConfigurationResponse();
        }
    }
}
