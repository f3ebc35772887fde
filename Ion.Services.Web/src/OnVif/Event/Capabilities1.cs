namespace Ion.Services.Web.OnVif.Event {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("Capabilities", Namespace="http://www.onvif.org/ver10/events/wsdl", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Capabilities", Namespace="http://www.onvif.org/ver10/events/wsdl")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Capabilities1 {
        
        private System.Xml.XmlElement[] anyField;
        
        private bool wSSubscriptionPolicySupportField;
        
        private bool wSSubscriptionPolicySupportFieldSpecified;
        
        private bool wSPullPointSupportField;
        
        private bool wSPullPointSupportFieldSpecified;
        
        private bool wSPausableSubscriptionManagerInterfaceSupportField;
        
        private bool wSPausableSubscriptionManagerInterfaceSupportFieldSpecified;
        
        private bool rateLimitPolicySupportField;
        
        private bool rateLimitPolicySupportFieldSpecified;
        
        private int maxNotificationProducersField;
        
        private bool maxNotificationProducersFieldSpecified;
        
        private int maxPullPointsField;
        
        private bool maxPullPointsFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool WSSubscriptionPolicySupport {
            get {
                return this.wSSubscriptionPolicySupportField;
            }
            set {
                this.wSSubscriptionPolicySupportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WSSubscriptionPolicySupportSpecified {
            get {
                return this.wSSubscriptionPolicySupportFieldSpecified;
            }
            set {
                this.wSSubscriptionPolicySupportFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool WSPullPointSupport {
            get {
                return this.wSPullPointSupportField;
            }
            set {
                this.wSPullPointSupportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WSPullPointSupportSpecified {
            get {
                return this.wSPullPointSupportFieldSpecified;
            }
            set {
                this.wSPullPointSupportFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool WSPausableSubscriptionManagerInterfaceSupport {
            get {
                return this.wSPausableSubscriptionManagerInterfaceSupportField;
            }
            set {
                this.wSPausableSubscriptionManagerInterfaceSupportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WSPausableSubscriptionManagerInterfaceSupportSpecified {
            get {
                return this.wSPausableSubscriptionManagerInterfaceSupportFieldSpecified;
            }
            set {
                this.wSPausableSubscriptionManagerInterfaceSupportFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RateLimitPolicySupport {
            get {
                return this.rateLimitPolicySupportField;
            }
            set {
                this.rateLimitPolicySupportField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateLimitPolicySupportSpecified {
            get {
                return this.rateLimitPolicySupportFieldSpecified;
            }
            set {
                this.rateLimitPolicySupportFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxNotificationProducers {
            get {
                return this.maxNotificationProducersField;
            }
            set {
                this.maxNotificationProducersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxNotificationProducersSpecified {
            get {
                return this.maxNotificationProducersFieldSpecified;
            }
            set {
                this.maxNotificationProducersFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxPullPoints {
            get {
                return this.maxPullPointsField;
            }
            set {
                this.maxPullPointsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxPullPointsSpecified {
            get {
                return this.maxPullPointsFieldSpecified;
            }
            set {
                this.maxPullPointsFieldSpecified = value;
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
