/*
 * Serializer for GetOSDsResponse. It accepts a reader only when it is positioned on a
 * GetOSDsResponse start element in the ver20 media namespace, and it routes writing and reading to
 * Write106 and Read106, casting the writer and reader that XmlSerializer1 creates.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetOSDsResponse {
    using System.Xml.Serialization;
    
    
    public sealed class GetOSDsResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetOSDsResponse", "http://www.onvif.org/ver20/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetOSDsResponse)(writer)).Write106_GetOSDsResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetOSDsResponse)(reader)).Read106_GetOSDsResponse();
        }
    }
}
