namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.0.30319.17929"), Serializable, DesignerCategory("code")]
    public class MediaUri : IXmlSerializable
    {
        private string uriField;
        private bool invalidAfterConnectField;
        private bool invalidAfterRebootField;
        private string timeoutField;
        private XmlElement[] anyField;
        private XmlAttribute[] anyAttrField;

        [XmlElement(DataType="anyURI")]
        public string Uri
        {
            get
            {
                return this.uriField;
            }
            set
            {
                this.uriField = value;
            }
        }

        public bool InvalidAfterConnect
        {
            get
            {
                return this.invalidAfterConnectField;
            }
            set
            {
                this.invalidAfterConnectField = value;
            }
        }

        public bool InvalidAfterReboot
        {
            get
            {
                return this.invalidAfterRebootField;
            }
            set
            {
                this.invalidAfterRebootField = value;
            }
        }

        [XmlElement(DataType="duration")]
        public string Timeout
        {
            get
            {
                return this.timeoutField;
            }
            set
            {
                this.timeoutField = value;
            }
        }

        [XmlAnyElement]
        public XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        public XmlSchema GetSchema()
        {
            throw new NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("MediaUri", "http://www.onvif.org/ver10/media/wsdl");
            writer.WriteElementString("tt", "Uri", null, this.uriField);
            writer.WriteElementString("tt", "InvalidAfterConnect", null, this.invalidAfterConnectField ? "true" : "false");
            writer.WriteElementString("tt", "InvalidAfterReboot", null, this.invalidAfterRebootField ? "true" : "false");
            writer.WriteElementString("tt", "Timeout", null, this.timeoutField);
            writer.WriteEndElement();
        }
    }
}
