namespace Ion.Services.Web.OnVif.Search {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Capabilities", Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute("Capabilities", Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
    public class Capabilities {
        
        private System.Xml.XmlElement[] anyField;
        
        private bool metadataSearchField;
        
        private bool metadataSearchFieldSpecified;
        
        private bool generalStartEventsField;
        
        private bool generalStartEventsFieldSpecified;
        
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
        public bool MetadataSearch {
            get {
                return this.metadataSearchField;
            }
            set {
                this.metadataSearchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MetadataSearchSpecified {
            get {
                return this.metadataSearchFieldSpecified;
            }
            set {
                this.metadataSearchFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GeneralStartEvents {
            get {
                return this.generalStartEventsField;
            }
            set {
                this.generalStartEventsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeneralStartEventsSpecified {
            get {
                return this.generalStartEventsFieldSpecified;
            }
            set {
                this.generalStartEventsFieldSpecified = value;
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
    
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute("GetServiceCapabilities", Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
    public class GetServiceCapabilities : OnVifBase, IXmlSerializable {
        public override OnVifAccess GetAccessLevel {
            get { return OnVifAccess.preauth; }
        }

        public override string SerializeFromGetRequest(Ion.Services.Web.Core.HttpRequestArgs args)
        {
            GetServiceCapabilitiesResponse resp = new GetServiceCapabilitiesResponse();
            resp.Capabilities = new Capabilities();
            var capbInfo = OnVifHelper.GetRecordingInstance().GetSearchServiceCapabilities;
            if (capbInfo != null)
            {
                resp.Capabilities.GeneralStartEvents = capbInfo.GeneralStartEvents;
                resp.Capabilities.GeneralStartEventsSpecified = capbInfo.GeneralStartEventsSpecified;
                resp.Capabilities.MetadataSearch = capbInfo.MetadataSearch;
                resp.Capabilities.MetadataSearchSpecified = capbInfo.MetadataSearchSpecified;
            }
            return OnVifService.Serialize(resp);
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/search/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute("GetServiceCapabilitiesResponse", Namespace="http://www.onvif.org/ver10/search/wsdl", IsNullable=false)]
    public class GetServiceCapabilitiesResponse {
        
        private Capabilities capabilitiesField;
        
        public Capabilities Capabilities {
            get {
                return this.capabilitiesField;
            }
            set {
                this.capabilitiesField = value;
            }
        }
    }
}
