namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.0.30319.17929"), Serializable, XmlType(Namespace="http://www.onvif.org/ver10/schema"), DesignerCategory("code")]
    public class VideoSourceConfigurationOptions
    {
        private IntRectangleRange boundsRangeField;
        private string[] videoSourceTokensAvailableField;
        private VideoSourceConfigurationOptionsExtension extensionField;
        private XmlAttribute[] anyAttrField;

        public IntRectangleRange BoundsRange
        {
            get
            {
                return this.boundsRangeField;
            }
            set
            {
                this.boundsRangeField = value;
            }
        }

        [XmlElement("VideoSourceTokensAvailable")]
        public string[] VideoSourceTokensAvailable
        {
            get
            {
                return this.videoSourceTokensAvailableField;
            }
            set
            {
                this.videoSourceTokensAvailableField = value;
            }
        }

        public VideoSourceConfigurationOptionsExtension Extension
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
