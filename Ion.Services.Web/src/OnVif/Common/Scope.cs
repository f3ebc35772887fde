namespace Ion.Services.Web.OnVif.Common {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Scope {
        
        private ScopeDefinition scopeDefField;
        
        private string scopeItemField;

        public ScopeDefinition ScopeDef {
            get {
                return this.scopeDefField;
            }
            set {
                this.scopeDefField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string ScopeItem {
            get {
                return this.scopeItemField;
            }
            set {
                this.scopeItemField = value;
            }
        }
    }
}
