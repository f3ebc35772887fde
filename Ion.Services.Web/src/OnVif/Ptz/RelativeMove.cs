using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Soap.Common;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Ptz
{
    #region Messages

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [IonApiMappingRequest("/services/io.ion", "action=ptz&source={0}&command=move{1}&format=text", false)]
    public class RelativeMove : OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
        private string profileTokenField;

        private PTZVector translationField;
        private PTZSpeed speedField;

        private DateTime m_BaseTime = DateTime.Now;

        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.actuate;
            }
        }



        #region implemented abstract members of OnVifBase

        public override string TranslateRequest()
        {
            m_MustSave = false;

            return string.Empty;
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            string sourceToken = null;
            PTZConfiguration ptzConfiguration = null;
			Profile deviceProfile = OnVifHelper.GetMediaInstance().GetProfile(profileTokenField);
			if (deviceProfile != null)
			{
				sourceToken = deviceProfile.VideoSourceConfiguration?.token;
				ptzConfiguration = deviceProfile.PTZConfiguration;
			}
			else
			{
				MediaProfile mediaDeviceProfile = OnVifHelper.GetMediaInstance().GetMediaProfile(profileTokenField);
				if (mediaDeviceProfile != null && mediaDeviceProfile.Configurations != null && mediaDeviceProfile.Configurations.VideoSource != null)
				{
					sourceToken = mediaDeviceProfile.Configurations.VideoSource.token;
					ptzConfiguration = mediaDeviceProfile.Configurations.PTZ;
				}
			}
			if (string.IsNullOrEmpty(sourceToken))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoProfile, SoapFaultDetail.NoProfile);
            }

			if(ptzConfiguration == null)
			{
				// The device profile doesn't have PTZ configuration
				throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoPTZProfile, SoapFaultDetail.NoPTZProfile);
			}

			IPtzControl ptzManager = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");

            if (ptzManager != null)
            {
                Dictionary<PtzPositionElement, int> arguments = new Dictionary<PtzPositionElement, int>();

                if (translationField.PanTilt != null)
                {
                    if (translationField.PanTilt.x < -1.0 || translationField.PanTilt.x > 1.0)
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidTranslation, SoapFaultDetail.InvalidTranslation);
                    if (translationField.PanTilt.y < -1.0 || translationField.PanTilt.y > 1.0)
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidTranslation, SoapFaultDetail.InvalidTranslation);

                    int panPosition = 0;
                    int tiltPosition = 0;

                    if (translationField.PanTilt.x < 0)
                        panPosition = Convert.ToInt32(translationField.PanTilt.x * -17999) * -1;
                    else
                        panPosition = Convert.ToInt32(translationField.PanTilt.x * 18000);

                    if (translationField.PanTilt.y < 0)
                        tiltPosition = Convert.ToInt32(translationField.PanTilt.y * -17999) * -1;
                    else
                        tiltPosition = Convert.ToInt32(translationField.PanTilt.y * 18000);

                    arguments.Add(PtzPositionElement.Pan, panPosition);
                    arguments.Add(PtzPositionElement.Tilt, tiltPosition);
                }

                if (translationField.Zoom != null)
                {
                    if (translationField.Zoom.x < -1.0 || translationField.Zoom.x > 1.0)
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidTranslation, SoapFaultDetail.InvalidTranslation);

                    int zoomPosition = 0;

                    if (translationField.Zoom.x < 0)
                        zoomPosition = Convert.ToInt32(translationField.Zoom.x * -65535) * -1;
                    else
                        zoomPosition = Convert.ToInt32(translationField.Zoom.x * 65535);

                    arguments.Add(PtzPositionElement.Zoom, zoomPosition);
                }

                ptzManager.GotoPosition(sourceToken, PtzPositionType.Relative, arguments);
            }

            RelativeMoveResponse response = new RelativeMoveResponse();
            return SerializeXmlResponse(response, 1024);
        }
        #endregion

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
        public PTZVector Translation
        {
            get
            {
                return this.translationField;
            }
            set
            {
                this.translationField = value;
            }
        }

        /// <remarks/>
        public PTZSpeed Speed
        {
            get
            {
                return this.speedField;
            }
            set
            {
                this.speedField = value;
            }
        }

        /// <remarks/>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <remarks/>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (reader.LocalName == "ProfileToken")
                        this.ProfileToken = reader.ReadString();
                    else if (reader.LocalName == "Speed")
                    {
                        speedField = new PTZSpeed();
                        speedField.ReadXml(reader.ReadSubtree());
                    }
                    else if (reader.LocalName == "Translation")
                    {
                        translationField = new PTZVector();
                        translationField.ReadXml(reader.ReadSubtree());
                    }
                }
            }
        }

        /// <remarks/>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }
    #endregion
}
