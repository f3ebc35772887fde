/*
 * Supplies a new reader and writer on each call, of the exact types that
 * GetMediaAttributesResponseSerializer casts to, so each derived serializer gets matching objects.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.GetMediaAttributesResponse {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetMediaAttributesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetMediaAttributesResponse();
        }
    }
}
