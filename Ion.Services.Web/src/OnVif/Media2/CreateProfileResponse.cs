namespace Ion.Services.Web.OnVif.Media2
{
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.OnVif.Client;
    using Ion.Services.Media.Common;
    using Ion.Services.Web.Core;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    public class CreateProfileResponse : IXmlSerializable
    {
        
        private string tokenField;
        
        /// <remarks/>
        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }
        
        public void ReadXml(System.Xml.XmlReader reader) {
            throw new NotImplementedException();
        }
        
        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteStartElement("CreateProfileResponse", CommonNamespaces.OnVifMedia2Namespace);
            writer.WriteElementString("Token", this.tokenField);
            writer.WriteEndElement();
        }
    }
}
