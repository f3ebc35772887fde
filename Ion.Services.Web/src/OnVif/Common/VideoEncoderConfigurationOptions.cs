namespace Ion.Services.Web.OnVif.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.0.30319.17929"), Serializable, XmlType(Namespace="http://www.onvif.org/ver10/schema"), DesignerCategory("code")]
    public class VideoEncoderConfigurationOptions
    {
        private IntRange qualityRangeField;
        private JpegOptions jPEGField;
        private Mpeg4Options mPEG4Field;
        private H264Options h264Field;
        private VideoEncoderOptionsExtension extensionField;
        private XmlAttribute[] anyAttrField;

        public IntRange QualityRange
        {
            get
            {
                return this.qualityRangeField;
            }
            set
            {
                this.qualityRangeField = value;
            }
        }

        public JpegOptions JPEG
        {
            get
            {
                return this.jPEGField;
            }
            set
            {
                this.jPEGField = value;
            }
        }

        public Mpeg4Options MPEG4
        {
            get
            {
                return this.mPEG4Field;
            }
            set
            {
                this.mPEG4Field = value;
            }
        }

        public H264Options H264
        {
            get
            {
                return this.h264Field;
            }
            set
            {
                this.h264Field = value;
            }
        }

        public VideoEncoderOptionsExtension Extension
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
