namespace Ion.Services.Web.OnVif.Search {
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
    public class FindMetadataResponse : System.Xml.Serialization.IXmlSerializable {
        
        private string searchTokenField;
        
        /// <remarks/>
        public string SearchToken {
            get {
                return this.searchTokenField;
            }
            set {
                this.searchTokenField = value;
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
            writer.WriteStartElement(nameof(FindMetadataResponse), "http://www.onvif.org/ver10/search/wsdl");
            writer.WriteElementString(nameof(SearchToken), this.searchTokenField);
            writer.WriteEndElement();
        }
    }
}
