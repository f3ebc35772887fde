namespace Ion.Services.Web.OnVif.Media2 {
    using Ion.Framework;
    using Ion.Services.Web.OnVif.Common;
    using System;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Schema;

    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [Serializable()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [DesignerCategoryAttribute("code")]
    public class GetMetadataConfigurationsResponse: IXmlSerializable  {

        private MetadataConfiguration[] configurationsField;

        [XmlElement("Configurations")]
        public MetadataConfiguration[] Configurations {
            get {
                return this.configurationsField;
            }
            set {
                this.configurationsField = value;
            }
        }

        public XmlSchema GetSchema() {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader) {
            throw new NotImplementedException();
        }

        public void WriteXml(XmlWriter writer) {
            writer.WriteStartElement("GetMetadataConfigurationsResponse", CommonNamespaces.OnVifMedia2Namespace);
            if (configurationsField != null) {
                foreach (MetadataConfiguration moduleType in configurationsField) {
                    writer.WriteStartElement("Configurations", CommonNamespaces.OnVifMedia2Namespace);
                    if (moduleType != null) {
                        moduleType.WriteXml(writer);
                    }
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }
    }
}
