using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Ptz
{
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/io.ion", "action=ptz&source={0}&command=move{1}&format=text", false)]
    public class AbsoluteMove : OnVifBase, IXmlSerializable
    {
        DateTime m_BaseTime = DateTime.Now;

        private string profileTokenField;
        private Ion.Services.Web.OnVif.Common.PTZVector positionField;
        private Ion.Services.Web.OnVif.Common.PTZSpeed speedField;

        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.actuate;
            }
        }

        /// <summary>
        /// Builds no device command; the move is carried out in SerializeFromActionRequest.
        /// </summary>
        public override string TranslateRequest()
        {
            m_MustSave = false;

            return string.Empty;
        }

        /// <summary>
        /// Moves the camera of the requested profile to the requested absolute position.
        /// </summary>
        /// <param name="ionApiPayload">The source payload.</param>
        /// <param name="args">The HttpRequestArgs structure contains more information about the Ion Api operation.</param>
        /// <returns>A serialized Web Service response object.</returns>
        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            // Retrieve video source token associated with the media service profile
            string videoSourceToken = null;
            PTZConfiguration ptzConfiguration = null;
            Profile profile = OnVifHelper.GetMediaInstance().GetProfile(this.profileTokenField);
            if (profile != null)
            {
                if (profile.VideoSourceConfiguration != null)
                {
                    videoSourceToken = profile.VideoSourceConfiguration.token;
                }
                ptzConfiguration = profile.PTZConfiguration;
            }
            else
            {
                Ion.Services.Web.OnVif.Media2.Common.MediaProfile mediaProfile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);
                if (mediaProfile != null && mediaProfile.Configurations != null && mediaProfile.Configurations.VideoSource != null)
                {
                    videoSourceToken = mediaProfile.Configurations.VideoSource.token;
                    ptzConfiguration = mediaProfile.Configurations.PTZ;
                }
            }

            if (string.IsNullOrEmpty(videoSourceToken))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.NoSource, SoapFaultDetail.NoProfile);
            }

            if (ptzConfiguration == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoPTZProfile);
            }

            // Get link to PTZ control interface. This interface is an abstract layer over the Pan, Tilt, Roll, Zoom, Focus interfaces.
            IPtzControl ptzControl = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");
            if (ptzControl != null)
            {
                Dictionary<PtzPositionElement, int> position = new Dictionary<PtzPositionElement, int>();
                if (this.positionField.PanTilt != null)
                {
                    if ((this.positionField.PanTilt.x < -1) || (this.positionField.PanTilt.x > 1))
                    {
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.InvalidPosition, SoapFaultDetail.InvalidPosition);
                    }

                    if ((this.positionField.PanTilt.y < -1) || (this.positionField.PanTilt.y > 1))
                    {
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.InvalidPosition, SoapFaultDetail.InvalidPosition);
                    }

                    int panPosition = 0;
                    int tiltPosition = 0;

                    // Scale factor
                    float xFactor = 17999.5f;
                    float yFactor = 17999.5f;

                    if (this.positionField.PanTilt.x < 0)
                    {
                        panPosition = Convert.ToInt32((this.positionField.PanTilt.x + 1) * xFactor + xFactor);
                    }
                    else
                    {
                        panPosition = Convert.ToInt32(this.positionField.PanTilt.x * xFactor);
                    }

                    if (this.positionField.PanTilt.y < 0)
                    {
                        tiltPosition = Convert.ToInt32((this.positionField.PanTilt.y + 1) * yFactor + yFactor);
                    }
                    else
                    {
                        tiltPosition = Convert.ToInt32(this.positionField.PanTilt.y * yFactor);
                    }

                    position.Add(PtzPositionElement.Pan, panPosition);
                    position.Add(PtzPositionElement.Tilt, tiltPosition);
                }

                // Convert x value between 0 and 1 into an int between 0x00000000 and 0x0000ffff.
                if (this.positionField.Zoom != null)
                {
                    if ((this.positionField.Zoom.x < 0) || (this.positionField.Zoom.x > 1))
                    {
                        throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.InvalidPosition, SoapFaultDetail.InvalidPosition);
                    }

                    int zoomPosition = Convert.ToInt32(this.positionField.Zoom.x * 65535);
                    position.Add(PtzPositionElement.Zoom, zoomPosition);
                }
                ptzControl.GotoPosition(videoSourceToken, PtzPositionType.Absolute, position);
            }

            AbsoluteMoveResponse response = new AbsoluteMoveResponse();

            return SerializeXmlResponse(response, 1024);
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
        public Ion.Services.Web.OnVif.Common.PTZVector Position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }

        /// <remarks/>
        public Ion.Services.Web.OnVif.Common.PTZSpeed Speed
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
            throw new System.NotSupportedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (reader.LocalName == "ProfileToken")
                    {
                        this.ProfileToken = reader.ReadString();
                    }
                    else if (reader.LocalName == "Speed")
                    {
                        this.speedField = new PTZSpeed();
                        this.speedField.ReadXml(reader.ReadSubtree());
                    }
                    else if (reader.LocalName == "Position")
                    {
                        this.positionField = new PTZVector();
                        this.positionField.ReadXml(reader.ReadSubtree());
                    }
                }
            }
        }

        /// <remarks/>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new System.NotSupportedException();
        }
    }
}
