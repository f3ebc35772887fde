using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.FENRERO.EdgeStorage;

namespace Ion.Services.Web.OnVif.FENRERO.EdgeStorage {
    /// <summary>This class is responsible for interacting with various edge storage configuration on devices.</summary>
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [XmlType(AnonymousType=true, Namespace="http://fenrero.com/wsdl/ver10/edgestorage")]
    [XmlRoot(Namespace="http://fenrero.com/wsdl/ver10/edgestorage", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetServiceCapabilities : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        public override OnVifAccess GetAccessLevel { 
            get { 
                return OnVifAccess.preauth; 
            } 
        }

        public override string SerializeFromGetRequest(global::Ion.Services.Web.Core.HttpRequestArgs args) {
            var serializetype = new Ion.Services.Web.OnVif.FENRERO.EdgeStorage.GetServiceCapabilitiesResponse();
            serializetype.Capabilities =  new CapabilitiesType();
            serializetype.Capabilities.FormatEdgeStorage = true;
            serializetype.Capabilities.FormatEdgeStorageSpecified = true;
            serializetype.Capabilities.StartEdgeStorageEventRecording = true;
            serializetype.Capabilities.StartEdgeStorageEventRecordingSpecified = true;
            serializetype.Capabilities.RecordingConfigCapabilities = new RecordingConfigCapabilitiesType();
            serializetype.Capabilities.RecordingConfigCapabilities.RecordingPolicy = true;
            serializetype.Capabilities.RecordingConfigCapabilities.RecordingPolicySpecified = true;
            serializetype.Capabilities.RecordingConfigCapabilities.RecordingTypesCapabilities = new RecordingTypesCapabilitiesType[2];
            serializetype.Capabilities.RecordingConfigCapabilities.RecordingTypesCapabilities[0] = RecordingTypesCapabilitiesType.Continuous;
            serializetype.Capabilities.RecordingConfigCapabilities.RecordingTypesCapabilities[1] = RecordingTypesCapabilitiesType.EventBased;
            serializetype.Capabilities.RecordingConfigCapabilities.RecordingDuration = true;
            serializetype.Capabilities.RecordingConfigCapabilities.RecordingDurationSpecified = true;
            serializetype.Capabilities.RecordingConfigCapabilities.PreRecordingDuration = true;
            serializetype.Capabilities.RecordingConfigCapabilities.PreRecordingDurationSpecified = true;
            serializetype.Capabilities.RecordingConfigCapabilities.PostRecordingDuration = true;
            serializetype.Capabilities.RecordingConfigCapabilities.PostRecordingDurationSpecified = true;
            serializetype.Capabilities.RecordingConfigCapabilities.EventTypes = new EventTypesType[1];
            serializetype.Capabilities.RecordingConfigCapabilities.EventTypes[0] = EventTypesType.ApiTriggered;

            return OnVifService.Serialize(serializetype);
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {
            /* we don't need this for now. */
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            throw new NotImplementedException();
        }

        #endregion
    }
}
