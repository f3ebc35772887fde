using System.Xml.Serialization;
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
    public class RemovePresetTour
    {

        private string profileTokenField;

        private string presetTourTokenField;

        /// <remarks/>
        public string ProfileToken
        {
            get
            {
                return this.profileTokenField;
            }
            set
            {
                this.profileTokenField = value;
            }
        }

        /// <remarks/>
        public string PresetTourToken
        {
            get
            {
                return this.presetTourTokenField;
            }
            set
            {
                this.presetTourTokenField = value;
            }
        }
    }
}
