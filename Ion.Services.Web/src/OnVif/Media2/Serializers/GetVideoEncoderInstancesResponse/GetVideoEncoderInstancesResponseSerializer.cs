/*
 * Binds the GetVideoEncoderInstancesResponse element in the ONVIF media namespace to its reader
 * and writer. The base class creates both, and the overrides below cast what they are handed and
 * call the single entry method on it.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderInstancesResponse {
    using System.Xml.Serialization;
    using System.Xml;
    
    
    public sealed class GetVideoEncoderInstancesResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // This only peeks at the current start element's local name and namespace. A document
            // whose root has another name, or the same name in another namespace, is refused
            // before any reading starts.
            return xmlReader.IsStartElement("GetVideoEncoderInstancesResponse", "http://www.onvif.org/ver20/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetVideoEncoderInstancesResponse)(writer)).Write5_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetVideoEncoderInstancesResponse)(reader)).Read5_Item();
        }
    }
}
