namespace Ion.Services.Web.OnVif.Common {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NetworkProtocol {
        
        private NetworkProtocolType nameField;
        
        private bool enabledField;
        
        private int[] portField;
        
        private NetworkProtocolExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        public NetworkProtocolType Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Port")]
        public int[] Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }

        public NetworkProtocolExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
}
