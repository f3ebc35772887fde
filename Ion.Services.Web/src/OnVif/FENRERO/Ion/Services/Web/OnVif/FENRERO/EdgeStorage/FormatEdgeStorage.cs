using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.FENRERO.EdgeStorage;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.FENRERO.EdgeStorage {
    /// <summary>This class is responsible for interacting with various edge storage configuration on devices.</summary>
    [Serializable()]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.0.30319.33440")]
    [XmlType(AnonymousType=true, Namespace="http://fenrero.com/wsdl/ver10/edgestorage")]
    [XmlRoot(Namespace="http://fenrero.com/wsdl/ver10/edgestorage", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", false)]
    public class FormatEdgeStorage : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        private string storageNameField;

        /// <summary> This Method is responsible for Translating OnVif Request to IonApi Request.  </summary>
        /// <returns>built request in string</returns>
        public override string TranslateRequest()
        {
            System.Text.StringBuilder sbSetParams = new System.Text.StringBuilder();
            m_MustSave = false;
            return GenerateSetParamsPayload(sbSetParams.ToString());
        }

        /// <summary> This Method is responsible for Serializing  IonApi Response to OnVif Response.  </summary>
        /// <returns>Modified response</returns>
        public override string SerializeFromActionRequest(string ionApiPayload, global::Ion.Services.Web.Core.HttpRequestArgs args)
        {

            if (!OnVifHelper.GetInstance().ValidateRequestArgs(args))
            {
                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.Action,
                                        SoapErrorSubSubCode.Unknown,
                                        SoapFaultDetail.ConfigModify);
            }

            StorageProfileInfo storageProfile = null;
            int index = 1;

            StorageManager.GetInstance().StorageProfileList().ForEach(
                delegate(StorageProfileInfo tempSp)
                {
                    if (!(tempSp.RecordingSupported && tempSp.RecorderType == RecorderType.FileBased && tempSp.RecorderTypeEnable))
                    {
                        return;
                    }

                    string storageName = string.Format("SD Card {0}", index);
                    index++;
                    if (storageProfile == null &&
                        string.Compare(storageName, storageNameField, true) == 0)
                    {
                        storageProfile = tempSp;
                    }
                });

            if (storageProfile == null)
            {
                throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.Action,
                                        SoapErrorSubSubCode.Unknown,
                                        SoapFaultDetail.ConfigModify);
            }

            if (!ConfigurationSettings.GetInstance().IsEmulator)
            {
                StorageManager.GetInstance().CleanRecorderStorage(storageProfile.DrivePath, false, false);
            }

            return SerializeXmlResponse(new Ion.Services.Web.OnVif.FENRERO.EdgeStorage.FormatEdgeStorageResponse(), 1024);
        }

        /// <remarks/>
        public string StorageName {
            get {
                return storageNameField;
            }
            set {
                storageNameField = value;
            }
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {
            while (reader.Read())
            {
                if(reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "StorageName")
                {
                    this.storageNameField = reader.ReadString();
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            throw new NotImplementedException();
        }

        #endregion
    }
}
