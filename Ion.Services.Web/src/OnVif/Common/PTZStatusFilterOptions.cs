namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.0.30319.17929"), Serializable, DesignerCategory("code")]
    public class PTZStatusFilterOptions : IXmlSerializable
    {
        private bool panTiltStatusSupportedField;
        private bool zoomStatusSupportedField;
        private XmlElement[] anyField;
        private bool panTiltPositionSupportedField;
        private bool panTiltPositionSupportedFieldSpecified;
        private bool zoomPositionSupportedField;
        private bool zoomPositionSupportedFieldSpecified;
        private PTZStatusFilterOptionsExtension extensionField;
        private XmlAttribute[] anyAttrField;

        public bool PanTiltStatusSupported
        {
            get
            {
                return this.panTiltStatusSupportedField;
            }
            set
            {
                this.panTiltStatusSupportedField = value;
            }
        }

        public bool ZoomStatusSupported
        {
            get
            {
                return this.zoomStatusSupportedField;
            }
            set
            {
                this.zoomStatusSupportedField = value;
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

        public bool PanTiltPositionSupported
        {
            get
            {
                return this.panTiltPositionSupportedField;
            }
            set
            {
                this.panTiltPositionSupportedField = value;
            }
        }

        [XmlIgnore]
        public bool PanTiltPositionSupportedSpecified
        {
            get
            {
                return this.panTiltPositionSupportedFieldSpecified;
            }
            set
            {
                this.panTiltPositionSupportedFieldSpecified = value;
            }
        }

        public bool ZoomPositionSupported
        {
            get
            {
                return this.zoomPositionSupportedField;
            }
            set
            {
                this.zoomPositionSupportedField = value;
            }
        }

        [XmlIgnore]
        public bool ZoomPositionSupportedSpecified
        {
            get
            {
                return this.zoomPositionSupportedFieldSpecified;
            }
            set
            {
                this.zoomPositionSupportedFieldSpecified = value;
            }
        }

        public PTZStatusFilterOptionsExtension Extension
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
            writer.WriteStartElement("PTZStatusFilterOptions", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace);
            writer.WriteElementString("PanTiltStatusSupported", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, this.PanTiltStatusSupported ? "true" : "false");
            writer.WriteElementString("ZoomStatusSupported", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, this.ZoomStatusSupported ? "true" : "false");
            writer.WriteElementString("PanTiltPositionSupported", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, this.PanTiltPositionSupported ? "true" : "false");
            writer.WriteElementString("ZoomPositionSupported", Ion.Framework.CommonNamespaces.OnVifSchemaNamespace, this.ZoomPositionSupported ? "true" : "false");
            writer.WriteEndElement();
        }
    }
}
