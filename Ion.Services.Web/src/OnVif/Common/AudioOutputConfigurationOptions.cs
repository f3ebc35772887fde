namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.0.30319.17929"), Serializable, DesignerCategory("code")]
    public class AudioOutputConfigurationOptions : IXmlSerializable
    {
        private string[] outputTokensAvailableField;
        private string[] sendPrimacyOptionsField;
        private IntRange outputLevelRangeField;
        private XmlElement[] anyField;
        private XmlAttribute[] anyAttrField;

        [XmlElement("OutputTokensAvailable")]
        public string[] OutputTokensAvailable
        {
            get
            {
                return this.outputTokensAvailableField;
            }
            set
            {
                this.outputTokensAvailableField = value;
            }
        }

        [XmlElement("SendPrimacyOptions", DataType="anyURI")]
        public string[] SendPrimacyOptions
        {
            get
            {
                return this.sendPrimacyOptionsField;
            }
            set
            {
                this.sendPrimacyOptionsField = value;
            }
        }

        public IntRange OutputLevelRange
        {
            get
            {
                return this.outputLevelRangeField;
            }
            set
            {
                this.outputLevelRangeField = value;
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
            if (this.OutputTokensAvailable != null)
            {
                foreach (string token in this.OutputTokensAvailable)
                {
                    writer.WriteElementString("OutputTokensAvailable", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, token);
                }
            }
            if (this.SendPrimacyOptions != null)
            {
                writer.WriteElementString("SendPrimacyOptions", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, string.Join(",", this.SendPrimacyOptions));
            }
            if (this.outputLevelRangeField != null)
            {
                writer.WriteStartElement("OutputLevelRange", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace);
                writer.WriteElementString("Min", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, this.outputLevelRangeField.Min.ToString());
                writer.WriteElementString("Max", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, this.outputLevelRangeField.Max.ToString());
                writer.WriteEndElement();
            }
        }
    }
}
