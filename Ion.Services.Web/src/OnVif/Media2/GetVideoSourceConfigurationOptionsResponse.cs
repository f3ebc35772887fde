namespace Ion.Services.Web.OnVif.Media2
{
    using Ion.Services.Web.OnVif;
    using Ion.Services.Web.OnVif.Common;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    public class GetVideoSourceConfigurationOptionsResponse
    {

        /// <remarks/>
        private VideoSourceConfigurationOptions optionsField;

        /// <remarks/>
        public VideoSourceConfigurationOptions Options
        {
            get
            {
                return this.optionsField;
            }
            set
            {
                this.optionsField = value;
            }
        }
    }
}
