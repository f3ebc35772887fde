/*
 * Makes XmlSerializer build a new GetMetadataConfigurationsResponse reader or writer on request,
 * which the sealed serializer subclass then casts and calls.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetMetadataConfigurationsResponse
{
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetMetadataConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetMetadataConfigurationsResponse();
        }
    }
}
