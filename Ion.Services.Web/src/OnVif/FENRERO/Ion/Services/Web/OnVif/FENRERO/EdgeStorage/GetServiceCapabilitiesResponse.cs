using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.FENRERO.EdgeStorage;

namespace Ion.Services.Web.OnVif.FENRERO.EdgeStorage {
    /// <summary>This class is responsible for interacting with various edge storage configuration on devices.</summary>
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [XmlType(AnonymousType=true, Namespace="http://fenrero.com/wsdl/ver10/edgestorage")]
    [XmlRoot(Namespace="http://fenrero.com/wsdl/ver10/edgestorage", IsNullable=false)]
    public class GetServiceCapabilitiesResponse : System.Xml.Serialization.IXmlSerializable {
        
        private CapabilitiesType capabilitiesField;

        /// <remarks/>
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CapabilitiesType Capabilities {
            get {
                return this.capabilitiesField;
            }
            set {
                this.capabilitiesField = value;
            }
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {
            throw new NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteStartElement("GetServiceCapabilitiesResponse", "http://fenrero.com/wsdl/ver10/edgestorage");
                capabilitiesField.WriteXml(writer);
            writer.WriteEndElement();
        }

        #endregion
    }
}
