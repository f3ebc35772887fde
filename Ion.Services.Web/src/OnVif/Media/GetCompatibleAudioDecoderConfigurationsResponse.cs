namespace Ion.Services.Web.OnVif.Media {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    public class GetCompatibleAudioDecoderConfigurationsResponse : System.Xml.Serialization.IXmlSerializable {
        
        private Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration[] configurationsField;
        
        [System.Xml.Serialization.XmlElementAttribute("Configurations")]
        public Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration[] Configurations {
            get {
                return this.configurationsField;
            }
            set {
                this.configurationsField = value;
            }
        }
        
        public System.Xml.Schema.XmlSchema GetSchema() {
            return null;
        }
        
        public void ReadXml(global::System.Xml.XmlReader reader) {
            throw new System.NotSupportedException();
        }
        
        public void WriteXml(global::System.Xml.XmlWriter writer) {
            
            // write start element
            writer.WriteStartElement("GetCompatibleAudioDecoderConfigurationsResponse", "http://www.onvif.org/ver10/media/wsdl");
            
            foreach (var item in this.configurationsField)
            {
                // write start element
                writer.WriteStartElement("Configurations", "http://www.onvif.org/ver10/media/wsdl");

                // write element
                item.WriteXml(writer);

                // end element
                writer.WriteEndElement();
            }
            
            // write end element
            writer.WriteEndElement();
        }
    }
}
