/*
 * Connects the typed reader and writer below to XmlSerializer for one root element,
 * SetRecordingJobConfigurationResponse in the ONVIF recording WSDL namespace. CanDeserialize tests
 * the start tag. Serialize and Deserialize cast the writer or reader that the base class created
 * and call its single entry method.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.SetRecordingJobConfigurationResponse {
    using System;
    using System.Xml.Serialization;
    
    
    public sealed class SetRecordingJobConfigurationResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("SetRecordingJobConfigurationResponse", "http://www.onvif.org/ver10/recording/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetRecordingJobConfigurationResponse)(writer)).Write9_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetRecordingJobConfigurationResponse)(reader)).Read9_Item();
        }
    }
}
