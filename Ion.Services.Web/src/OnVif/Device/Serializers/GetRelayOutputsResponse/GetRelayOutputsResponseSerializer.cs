/*
 * Handles the GetRelayOutputsResponse root element. XmlSerializer1 creates the reader and writer,
 * and this class casts them back to call their entry methods.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetRelayOutputsResponse {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public sealed class GetRelayOutputsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement first skips to content, then requires this local name in the device wsdl
        /// namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetRelayOutputsResponse", "http://www.onvif.org/ver10/device/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetRelayOutputsResponse)(writer)).Write83_GetRelayOutputsResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetRelayOutputsResponse)(reader)).Read83_GetRelayOutputsResponse();
        }
    }
}
