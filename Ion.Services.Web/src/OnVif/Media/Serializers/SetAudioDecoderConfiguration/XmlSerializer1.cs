namespace Ion.Services.Web.OnVif.Media.Serializers.SetAudioDecoderConfiguration {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetAudioDecoderConfiguration();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetAudioDecoderConfiguration();
        }
    }
    
    public sealed class SetAudioDecoderConfigurationSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("SetAudioDecoderConfiguration", "http://www.onvif.org/ver10/media/wsdl");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetAudioDecoderConfiguration)(writer)).Write76_SetAudioDecoderConfiguration(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetAudioDecoderConfiguration)(reader)).Read76_SetAudioDecoderConfiguration();
        }
    }
}
