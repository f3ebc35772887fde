/*
 * Shared base for the typed serializer. It supplies a new reader and writer whenever the base
 * XmlSerializer asks, and the derived class's casts rely on exactly these two types.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderInstancesResponse {
    using System.Xml.Serialization;
    using System.Xml;
    
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetVideoEncoderInstancesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetVideoEncoderInstancesResponse();
        }
    }
}
