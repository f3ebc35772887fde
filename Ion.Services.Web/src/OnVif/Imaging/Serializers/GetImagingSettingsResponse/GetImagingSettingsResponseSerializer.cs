namespace Ion.Services.Web.OnVif.Imaging.Serializers.GetImagingSettingsResponse {
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1061.0")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetImagingSettingsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetImagingSettingsResponse();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1061.0")]
    public sealed class GetImagingSettingsResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetImagingSettingsResponse", @"http://www.onvif.org/ver20/imaging/wsdl");
        }
        
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetImagingSettingsResponse)writer).Write24_GetImagingSettingsResponse(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetImagingSettingsResponse)reader).Read24_GetImagingSettingsResponse();
        }
    }
}
