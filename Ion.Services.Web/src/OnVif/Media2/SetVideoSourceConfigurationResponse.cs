namespace Ion.Services.Web.OnVif.Media2 {
    using System;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    public class SetVideoSourceConfigurationResponse : System.Xml.Serialization.IXmlSerializable {

        public System.Xml.Schema.XmlSchema GetSchema() {

            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {

            throw new NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
                                    
            writer.WriteStartElement("SetVideoSourceConfigurationResponse", "http://www.onvif.org/ver20/media/wsdl");
            writer.WriteEndElement();
        }
    }
}
