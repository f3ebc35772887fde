namespace Ion.Services.Web.OnVif.Event {
    using System.Xml.Serialization;
    using Ion.Services.Web.Core;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/events/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [global::System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetServiceCapabilities : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        public override OnVifAccess GetAccessLevel {
            get { return OnVifAccess.preauth; }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args) {
            GetServiceCapabilitiesResponse resp = new GetServiceCapabilitiesResponse();

            resp.Capabilities = new Capabilities1();
            resp.Capabilities.MaxNotificationProducers = 20;
            resp.Capabilities.MaxNotificationProducersSpecified = true;
            resp.Capabilities.MaxPullPoints = 20;
            resp.Capabilities.MaxPullPointsSpecified = true;
            resp.Capabilities.RateLimitPolicySupport = false;
            resp.Capabilities.RateLimitPolicySupportSpecified = true;
            resp.Capabilities.WSPausableSubscriptionManagerInterfaceSupport = false;
            resp.Capabilities.WSPausableSubscriptionManagerInterfaceSupportSpecified = false;
            resp.Capabilities.WSPullPointSupport = true;
            resp.Capabilities.WSPullPointSupportSpecified = true;
            resp.Capabilities.WSSubscriptionPolicySupport = false;
            resp.Capabilities.WSSubscriptionPolicySupportSpecified = true;

            args.SoapHeaderAction = "http://www.onvif.org/ver10/events/wsdl/EventPortType/GetServiceCapabilitiesResponse";
            return OnVifService.Serialize(resp);
        }

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotSupportedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            throw new System.NotSupportedException();
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/events/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/events/wsdl", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [global::System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetServiceCapabilitiesResponse {
        private Capabilities1 capabilitiesField;
		
        public Capabilities1 Capabilities {
            get {
                return this.capabilitiesField;
            }
            set {
                this.capabilitiesField = value;
            }
        }
    }
}
