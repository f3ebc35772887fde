using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
using System.CodeDom.Compiler;
using System;
using System.ComponentModel;

namespace Ion.Services.Web.OnVif.Ptz
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    public class GetPresetTourOptionsResponse
    {

        private PTZPresetTourOptions optionsField;

        /// <remarks/>
        public PTZPresetTourOptions Options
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
