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
    public class GetEdgeStorageStatusResponse : System.Xml.Serialization.IXmlSerializable {
        
        private StorageLocationsTypeStorageLocation[] storageLocationsField;

        /// <remarks/>
        [XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("StorageLocation", Namespace="http://fenrero.com/wsdl/ver10/edgestorage/schema", IsNullable=false)]
        public StorageLocationsTypeStorageLocation[] StorageLocations {
            get {
                return storageLocationsField;
            }
            set {
                storageLocationsField = value;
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
            writer.WriteStartElement("GetEdgeStorageStatusResponse", "http://fenrero.com/wsdl/ver10/edgestorage");
            writer.WriteStartElement("StorageLocations");

            foreach (var storageLocationType in storageLocationsField)
            {
                storageLocationType.WriteXml(writer);
            } 

            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        #endregion
    }
}
