namespace Ion.Services.Web.OnVif.Media2 {
    using Ion.Services.Web.OnVif.Common;
    using System;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;

    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [Serializable()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [DesignerCategoryAttribute("code")]
    public class GetVideoSourceConfigurationsResponse {

        private VideoSourceConfiguration[] configurationsField;

        [XmlElement("Configurations")]
        public VideoSourceConfiguration[] Configurations {
            get {
                return this.configurationsField;
            }
            set {
                this.configurationsField = value;
            }
        }
    }
}
