/*
 * Abstract base that creates a fresh GetOSDsResponse reader and writer on every call; the derived
 * serializer relies on these exact types when it casts them back.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetOSDsResponse {
    using System.Xml.Serialization;
    
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetOSDsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetOSDsResponse();
        }
    }
}
