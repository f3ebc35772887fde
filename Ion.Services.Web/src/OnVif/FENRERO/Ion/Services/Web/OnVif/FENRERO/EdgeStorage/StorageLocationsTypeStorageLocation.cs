using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using Ion.Framework.Helpers;

namespace Ion.Services.Web.OnVif.FENRERO.EdgeStorage {
    /// <remarks/>
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [XmlType(AnonymousType=true, Namespace="http://fenrero.com/wsdl/ver10/edgestorage/schema")]
    public class StorageLocationsTypeStorageLocation : System.Xml.Serialization.IXmlSerializable {
        
        private string storageNameField;
        
        private StorageTypeType storageTypeField;
        
        private StateType stateField;
        
        private SubStateType subStateField;
        
        private FileSystemType fileSystemField;
        
        private bool fileSystemFieldSpecified;
        
        private ulong sizeTotalField;
        
        private bool sizeTotalFieldSpecified;
        
        private ulong sizeInUseField;
        
        private bool sizeInUseFieldSpecified;

        private bool encryptedField;

        private bool encryptedFieldSpecified;

        private StorageHealthType storageHealthField;

        private bool storageHealthFieldSpecified;
        
        private string storageBrandField;
        
        private string storageModelField;
        
        private string valueField;

        /// <remarks/>
        [XmlAttribute()]
        public string StorageName {
            get {
                return storageNameField;
            }
            set {
                storageNameField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public StorageTypeType StorageType {
            get {
                return storageTypeField;
            }
            set {
                storageTypeField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public StateType State {
            get {
                return stateField;
            }
            set {
                stateField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public SubStateType SubState {
            get {
                return subStateField;
            }
            set {
                subStateField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public FileSystemType FileSystem {
            get {
                return fileSystemField;
            }
            set {
                fileSystemField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool FileSystemSpecified {
            get {
                return this.fileSystemFieldSpecified;
            }
            set {
                this.fileSystemFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public ulong SizeTotal {
            get {
                return sizeTotalField;
            }
            set {
                sizeTotalField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool SizeTotalSpecified {
            get {
                return sizeTotalFieldSpecified;
            }
            set {
                sizeTotalFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public ulong SizeInUse {
            get {
                return sizeInUseField;
            }
            set {
                sizeInUseField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool SizeInUseSpecified {
            get {
                return sizeInUseFieldSpecified;
            }
            set {
                sizeInUseFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public bool Encrypted {
            get {
                return encryptedField;
            }
            set {
                encryptedField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool EncryptedSpecified {
            get {
                return encryptedFieldSpecified;
            }
            set {
                encryptedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public StorageHealthType StorageHealth {
            get {
                return storageHealthField;
            }
            set {
                storageHealthField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool StorageHealthSpecified {
            get {
                return storageHealthFieldSpecified;
            }
            set {
                storageHealthFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string StorageBrand {
            get {
                return storageBrandField;
            }
            set {
                storageBrandField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string StorageModel {
            get {
                return storageModelField;
            }
            set {
                storageModelField = value;
            }
        }
        
        /// <remarks/>
        [XmlText()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {
            throw new System.NotImplementedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            writer.WriteStartElement("StorageLocation", "http://fenrero.com/wsdl/ver10/edgestorage/schema");

            writer.WriteAttributeString("StorageName", StringUtility.ToXml(this.storageNameField));
            writer.WriteAttributeString("StorageType", this.storageTypeField.ToString());
            writer.WriteAttributeString("State", this.stateField.ToString());
            writer.WriteAttributeString("SubState", this.subStateField.ToString());
            if (this.fileSystemFieldSpecified)
            {
                writer.WriteAttributeString("FileSystem", this.fileSystemField.ToString());
            }
            if (this.SizeTotalSpecified)
            {
                writer.WriteAttributeString("SizeTotal", this.sizeTotalField.ToString());
            }
            if (this.SizeInUseSpecified)
            {
                writer.WriteAttributeString("SizeInUse", this.sizeInUseField.ToString());
            }
            if (this.EncryptedSpecified)
            {
                writer.WriteAttributeString("Encrypted", System.Xml.XmlConvert.ToString(this.encryptedField));
            }
            if (this.StorageHealthSpecified)
            {
                writer.WriteAttributeString("StorageHealth", this.storageHealthField.ToString());
            }
            writer.WriteAttributeString("StorageBrand", this.StorageBrand);
            writer.WriteAttributeString("StorageModel", this.storageModelField);

            writer.WriteEndElement();
        }

        #endregion
    }
}
