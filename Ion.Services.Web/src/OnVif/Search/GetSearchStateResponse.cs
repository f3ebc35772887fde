namespace Ion.Services.Web.OnVif.Search {
    using Ion.Framework;
    using Ion.Framework.Helpers;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
    public class GetSearchStateResponse : System.Xml.Serialization.IXmlSerializable {
        
        private SearchState stateField;

        /// <remarks/>
        public SearchState State {
            get { return this.stateField; }
            set { this.stateField = value; }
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
            writer.WriteStartElement(nameof(GetSearchStateResponse), CommonNamespaces.OnVifSearchNamespace);
            writer.WriteAttributeString("xmlns", CommonNamespaces.OnVifSchemaNamespacePrefix, null, CommonNamespaces.OnVifSchemaNamespace);
            writer.WriteElementString("State", null, this.State.ToString());
            writer.WriteEndElement();
        }
    }
}
