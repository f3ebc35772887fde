/*
 * Abstract base that ties serialization to this response: it supplies a fresh reader and writer of
 * this response's own types, which the derived serializer casts and drives.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationsResponse {
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetVideoEncoderConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetVideoEncoderConfigurationsResponse();
        }
    }
}
