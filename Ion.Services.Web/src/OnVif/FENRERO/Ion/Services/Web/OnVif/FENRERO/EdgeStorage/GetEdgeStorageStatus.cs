using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.FENRERO.EdgeStorage;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Framework;

namespace Ion.Services.Web.OnVif.FENRERO.EdgeStorage {
    /// <summary>This class is responsible for interacting with various edge storage configuration on devices.</summary>
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [XmlType(AnonymousType=true, Namespace="http://fenrero.com/wsdl/ver10/edgestorage")]
    [XmlRoot(Namespace="http://fenrero.com/wsdl/ver10/edgestorage", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetEdgeStorageStatus : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        public override OnVifAccess GetAccessLevel { 
            get { 
                return OnVifAccess.readmedia; 
            } 
        }

        public override string SerializeFromGetRequest(global::Ion.Services.Web.Core.HttpRequestArgs args) {

            var output = new Ion.Services.Web.OnVif.FENRERO.EdgeStorage.GetEdgeStorageStatusResponse();
            List<StorageLocationsTypeStorageLocation> storageList = new List<StorageLocationsTypeStorageLocation>();

            var profileList = StorageManager.GetInstance().StorageProfileList();
            int index = 1;
            profileList.ForEach(delegate(StorageProfileInfo storageProfile)
            {
                if (storageProfile.RecordingSupported &&
                    storageProfile.RecorderType == RecorderType.FileBased &&
                    storageProfile.RecorderTypeEnable )
                {
                    var storage = new StorageLocationsTypeStorageLocation();
                    storage.FileSystem = FileSystemType.ext4;
                    storage.FileSystemSpecified = true;
                    storage.Encrypted = false;
                    storage.EncryptedSpecified = false;
                    storage.SizeTotal = (UInt64)storageProfile.TotalSize/1024/1024;
                    storage.SizeTotalSpecified = true;
                    storage.SizeInUse = (UInt64)(storageProfile.TotalSize - storageProfile.FreeSize)/1024/1024;
                    storage.SizeInUseSpecified = true;
                    storage.State = (storageProfile.IsActive) ? StateType.Mounted : StateType.Unmounted;
                    storage.SubState = SubStateType.None;
                    storage.StorageBrand = string.Empty;
                    storage.StorageHealth = StorageHealthType.OK;
                    storage.StorageHealthSpecified = true;
                    storage.StorageName = string.Format("SD Card {0}", index);
                    storage.StorageModel = string.Empty;
                    storage.StorageType = StorageTypeType.SDCard;

                    storageList.Add(storage);

                    index ++;
                }
            });
            output.StorageLocations = storageList.ToArray();

            return OnVifService.Serialize(output);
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
