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
    public class CapabilitiesType : System.Xml.Serialization.IXmlSerializable {
        
        private RecordingConfigCapabilitiesType recordingConfigCapabilitiesField;
        
        private bool formatEdgeStorageField;
        
        private bool formatEdgeStorageFieldSpecified;
        
        private bool startEdgeStorageEventRecordingField;
        
        private bool startEdgeStorageEventRecordingFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        public RecordingConfigCapabilitiesType RecordingConfigCapabilities {
            get {
                return recordingConfigCapabilitiesField;
            }
            set {
                recordingConfigCapabilitiesField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public bool FormatEdgeStorage {
            get {
                return this.formatEdgeStorageField;
            }
            set {
                this.formatEdgeStorageField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool FormatEdgeStorageSpecified {
            get {
                return this.formatEdgeStorageFieldSpecified;
            }
            set {
                this.formatEdgeStorageFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public bool StartEdgeStorageEventRecording {
            get {
                return this.startEdgeStorageEventRecordingField;
            }
            set {
                this.startEdgeStorageEventRecordingField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool StartEdgeStorageEventRecordingSpecified {
            get {
                return this.startEdgeStorageEventRecordingFieldSpecified;
            }
            set {
                this.startEdgeStorageEventRecordingFieldSpecified = value;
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
            writer.WriteStartElement("Capabilities", "http://fenrero.com/wsdl/ver10/edgestorage");
            
            if ( this.formatEdgeStorageFieldSpecified ) {
                writer.WriteAttributeString("FormatEdgeStorage", this.formatEdgeStorageField ? "true" : "false");
            }
            if ( this.startEdgeStorageEventRecordingFieldSpecified ) {
                writer.WriteAttributeString("StartEdgeStorageEventRecording", this.startEdgeStorageEventRecordingField ? "true" : "false");
            }

            RecordingConfigCapabilities.WriteXml(writer);
            writer.WriteEndElement();
        }

        #endregion
    }
}
