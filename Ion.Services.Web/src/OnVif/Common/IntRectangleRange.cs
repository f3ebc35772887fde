namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.0.30319.17929"), Serializable, XmlType(Namespace="http://www.onvif.org/ver10/schema"), DesignerCategory("code")]
    public class IntRectangleRange
    {
        private IntRange xRangeField;
        private IntRange yRangeField;
        private IntRange widthRangeField;
        private IntRange heightRangeField;

        public IntRange XRange
        {
            get
            {
                return this.xRangeField;
            }
            set
            {
                this.xRangeField = value;
            }
        }

        public IntRange YRange
        {
            get
            {
                return this.yRangeField;
            }
            set
            {
                this.yRangeField = value;
            }
        }

        public IntRange WidthRange
        {
            get
            {
                return this.widthRangeField;
            }
            set
            {
                this.widthRangeField = value;
            }
        }

        public IntRange HeightRange
        {
            get
            {
                return this.heightRangeField;
            }
            set
            {
                this.heightRangeField = value;
            }
        }
    }
}
