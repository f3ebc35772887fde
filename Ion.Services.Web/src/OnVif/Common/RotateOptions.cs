namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.0.30319.17929"), Serializable, XmlType(Namespace="http://www.onvif.org/ver10/schema"), DesignerCategory("code")]
    public class RotateOptions
    {
        private RotateMode[] modeField;
        private int[] degreeListField;
        private RotateOptionsExtension extensionField;
        private XmlAttribute[] anyAttrField;

        [XmlElement("Mode")]
        public RotateMode[] Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }

        [XmlArrayItem("Items", IsNullable=false)]
        public int[] DegreeList
        {
            get
            {
                return this.degreeListField;
            }
            set
            {
                this.degreeListField = value;
            }
        }

        public RotateOptionsExtension Extension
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
