namespace Ion.Services.Web.OnVif.Search {
    using Ion.Framework;
    using Ion.Framework.Helpers;
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
    public class EndSearchResponse : System.Xml.Serialization.IXmlSerializable {
        
        private System.DateTime endpointField;
        
        /// <remarks/>
        public System.DateTime Endpoint {
            get {
                return this.endpointField;
            }
            set {
                this.endpointField = value;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new System.NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(nameof(EndSearchResponse), CommonNamespaces.OnVifSearchNamespace);
            writer.WriteAttributeString("xmlns", CommonNamespaces.OnVifSchemaNamespacePrefix, null, CommonNamespaces.OnVifSchemaNamespace);
            writer.WriteElementString("Endpoint", null, XmlCustomSerializationWriter.FromDateTime(this.Endpoint));
            writer.WriteEndElement();
        }
    }
}
