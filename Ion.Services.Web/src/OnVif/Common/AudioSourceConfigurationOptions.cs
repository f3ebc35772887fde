namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.0.30319.17929"), Serializable, XmlType(Namespace="http://www.onvif.org/ver10/schema"), DesignerCategory("code")]
    public class AudioSourceConfigurationOptions
    {
        private string[] inputTokensAvailableField;
        private AudioSourceOptionsExtension extensionField;
        private XmlAttribute[] anyAttrField;

        [XmlElement("InputTokensAvailable")]
        public string[] InputTokensAvailable
        {
            get
            {
                return this.inputTokensAvailableField;
            }
            set
            {
                this.inputTokensAvailableField = value;
            }
        }

        public AudioSourceOptionsExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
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
    }
}
