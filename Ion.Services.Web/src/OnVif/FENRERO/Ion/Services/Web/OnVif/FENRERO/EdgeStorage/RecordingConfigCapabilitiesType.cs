using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.FENRERO.EdgeStorage {
    /// <remarks/>
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [XmlType(Namespace="http://fenrero.com/wsdl/ver10/edgestorage/schema")]
    public class RecordingConfigCapabilitiesType : System.Xml.Serialization.IXmlSerializable {
        
        private bool recordingPolicyField;
        
        private bool recordingPolicyFieldSpecified;
        
        private RecordingTypesCapabilitiesType[] recordingTypesCapabilitiesField;
        
        private bool preRecordingDurationField;
        
        private bool preRecordingDurationFieldSpecified;
        
        private bool postRecordingDurationField;
        
        private bool postRecordingDurationFieldSpecified;
        
        private bool recordingDurationField;
        
        private bool recordingDurationFieldSpecified;
        
        private EventTypesType[] eventTypesField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlAttribute()]
        public bool RecordingPolicy {
            get {
                return this.recordingPolicyField;
            }
            set {
                this.recordingPolicyField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool RecordingPolicySpecified {
            get {
                return this.recordingPolicyFieldSpecified;
            }
            set {
                this.recordingPolicyFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public RecordingTypesCapabilitiesType[] RecordingTypesCapabilities {
            get {
                return this.recordingTypesCapabilitiesField;
            }
            set {
                this.recordingTypesCapabilitiesField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public bool PreRecordingDuration {
            get {
                return this.preRecordingDurationField;
            }
            set {
                this.preRecordingDurationField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool PreRecordingDurationSpecified {
            get {
                return this.preRecordingDurationFieldSpecified;
            }
            set {
                this.preRecordingDurationFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public bool PostRecordingDuration {
            get {
                return this.postRecordingDurationField;
            }
            set {
                this.postRecordingDurationField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool PostRecordingDurationSpecified {
            get {
                return this.postRecordingDurationFieldSpecified;
            }
            set {
                this.postRecordingDurationFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public bool RecordingDuration {
            get {
                return this.recordingDurationField;
            }
            set {
                this.recordingDurationField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool RecordingDurationSpecified {
            get {
                return this.recordingDurationFieldSpecified;
            }
            set {
                this.recordingDurationFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public EventTypesType[] EventTypes {
            get {
                return this.eventTypesField;
            }
            set {
                this.eventTypesField = value;
            }
        }

        /// <remarks/>
        [XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {
            throw new NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteStartElement("RecordingConfigCapabilities", "http://fenrero.com/wsdl/ver10/edgestorage/schema");
            
            if ( this.recordingPolicyFieldSpecified ) {
                writer.WriteAttributeString("RecordingPolicy", this.recordingPolicyField ? "true" : "false");
            }

            string recordingTypesCapabilities = String.Join(" ", this.recordingTypesCapabilitiesField);
            writer.WriteAttributeString("RecordingTypesCapabilities", recordingTypesCapabilities);
            
            if ( this.preRecordingDurationFieldSpecified ) {
                writer.WriteAttributeString("PreRecordingDuration", this.preRecordingDurationField ? "true" : "false");
            }
            if ( this.postRecordingDurationFieldSpecified ) {
                writer.WriteAttributeString("PostRecordingDuration",  this.postRecordingDurationField ? "true" : "false");
            }
            if ( this.recordingDurationFieldSpecified ) {
                writer.WriteAttributeString("RecordingDuration", this.recordingDurationField ? "true" : "false");
            }

            string eventTypes = String.Join(" ", this.eventTypesField);
            writer.WriteAttributeString("EventTypes", eventTypes);

            writer.WriteEndElement();
        }

        #endregion
    }
}
