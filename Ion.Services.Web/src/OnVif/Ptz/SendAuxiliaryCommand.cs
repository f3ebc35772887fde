using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Ion.Services.Core.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;
using Ion.Framework.Core;
using Ion.Framework.Service;

namespace Ion.Services.Web.OnVif.Ptz
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=ptz&format=text", false)]
    public class SendAuxiliaryCommand : OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private string profileTokenField;

        /// <remarks/>
        private string auxiliaryDataField;

        #region IXmlSerializable Members
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotSupportedException();
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "ProfileToken")
                        this.profileTokenField = reader.ReadString();
                    else if (reader.LocalName == "AuxiliaryData")
                        this.auxiliaryDataField = reader.ReadString();
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new NotSupportedException();
        }
        #endregion

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.actuate; }
        }

        public override string TranslateRequest()
        {
            m_MustSave = false;
            return string.Empty;
        }
        
        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            SendAuxiliaryCommandResponse resp = new SendAuxiliaryCommandResponse();
            if (string.IsNullOrEmpty(profileTokenField))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoEntity, SoapFaultDetail.NoProfile);
            }

            string videoSourceToken = null;
            Profile oProfile = OnVifHelper.GetMediaInstance().GetProfile(profileTokenField);
            if (oProfile != null)
            {
                videoSourceToken = oProfile.VideoSourceConfiguration?.token;
            }
            else
            {
                Ion.Services.Web.OnVif.Media2.Common.MediaProfile oMediaProfile = OnVifHelper.GetMediaInstance().GetMediaProfile(profileTokenField);
                if (oMediaProfile != null && oMediaProfile.Configurations != null && oMediaProfile.Configurations.VideoSource != null)
                {
                    videoSourceToken = oMediaProfile.Configurations.VideoSource.token;
                }
            }

            if (string.IsNullOrEmpty(videoSourceToken))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoEntity, SoapFaultDetail.NoProfile);
            }

            if (!string.IsNullOrEmpty(this.auxiliaryDataField))
            {
                string[] parts = this.auxiliaryDataField.Split(new char[] { '.' });

                if (parts.Length != 2)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.PTZNotSupported, SoapFaultDetail.PTZNotSupported);
                }

                int intVal = 0;
                
                if (!int.TryParse(parts[1], out intVal))
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.PTZNotSupported, SoapFaultDetail.PTZNotSupported);
                }

                if (string.Compare(parts[0], "setauxon", true) == 0)
                {
                    ((IPtzControl)ServiceManager.GetInstance().GetService("PtzManager")).Auxiliary(videoSourceToken, intVal, true, false);

                    resp.AuxiliaryResponse = this.auxiliaryDataField;
                }
                else if (string.Compare(parts[0], "setauxoff", true) == 0)
                {
                    ((IPtzControl)ServiceManager.GetInstance().GetService("PtzManager")).Auxiliary(videoSourceToken, intVal, false, false);

                    resp.AuxiliaryResponse = this.auxiliaryDataField;
                }
                else
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.PTZNotSupported, SoapFaultDetail.PTZNotSupported);
                }
            }

            return SerializeXmlResponse(resp, 1024);
        }

        /// <remarks/>
        public string ProfileToken
        {
            get
            {
                return this.profileTokenField;
            }
            set
            {
                this.profileTokenField = value;
            }
        }

        /// <remarks/>
        public string AuxiliaryData
        {
            get
            {
                return this.auxiliaryDataField;
            }
            set
            {
                this.auxiliaryDataField = value;
            }
        }
    }
}
