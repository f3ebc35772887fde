namespace Ion.Services.Web.OnVif.Media {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    public class SetVideoAnalyticsConfiguration {
        
        private Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration configurationField;
        
        private bool forcePersistenceField;
        
        public Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration Configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
        
        public bool ForcePersistence {
            get {
                return this.forcePersistenceField;
            }
            set {
                this.forcePersistenceField = value;
            }
        }
    }
}
