namespace Ion.Services.Web.OnVif.Media2 {
    using Ion.Services.Web.Core;
    using Ion.Framework;
    using Ion.Soap.Common;
    using Ion.Services.Web.OnVif.Common;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System;

    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [Serializable()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [DesignerCategoryAttribute("code")]
    [DebuggerStepThroughAttribute()]
    public class GetVideoEncoderConfigurationsResponse {

        private VideoEncoder2Configuration[] configurationsField;

        [XmlElement("Configurations")]
        public VideoEncoder2Configuration[] Configurations {
            get {
                return this.configurationsField;
            }
            set {
                this.configurationsField = value;
            }
        }
    }
}
