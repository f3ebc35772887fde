using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Ptz
{
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/io.ion",
        "action=ptz&source={0}&command=move&pan=0&tilt=0&zoom=0&format=text", false)]
    public class Stop : OnVifBase, IXmlSerializable
    {
        DateTime m_BaseTime = DateTime.Now;

        private string profileTokenField;
        private bool panTiltField;
        private bool panTiltFieldSpecified;
        private bool zoomField;
        private bool zoomFieldSpecified;

        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.actuate;
            }
        }

        /// <summary>
        /// Builds no device command; the stop is carried out in SerializeFromActionRequest.
        /// </summary>
        public override string TranslateRequest()
        {
            m_MustSave = false;

            return string.Empty;
        }

        /// <summary>
        /// Stops the camera movement of the requested profile.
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
                videoSourceToken = profile.VideoSourceConfiguration?.token;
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

            if (!string.IsNullOrEmpty(videoSourceToken))
            {
                if (ptzConfiguration == null)
                {
                    throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.NoPTZProfile, SoapFaultDetail.PTZNotSupported);
                }

                // Get link to PTZ control interface. This interface is an abstract layer over the Pan, Tilt, Roll, Zoom, Focus interfaces.
                IPtzControl ptzControl = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");
                ptzControl.Move(
                    videoSourceToken,
                    PtzMoveCommand.All,
                    0,
                    0,
                    0,
                    PtzZoomCommand.Stop,
                    0);
            }

            StopResponse response = new StopResponse();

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
        public bool PanTilt
        {
            get
            {
                return this.panTiltField;
            }
            set
            {
                this.panTiltField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool PanTiltSpecified
        {
            get
            {
                return this.panTiltFieldSpecified;
            }
            set
            {
                this.panTiltFieldSpecified = value;
            }
        }

        /// <remarks/>
        public bool Zoom
        {
            get
            {
                return this.zoomField;
            }
            set
            {
                this.zoomField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool ZoomSpecified
        {
            get
            {
                return this.zoomFieldSpecified;
            }
            set
            {
                this.zoomFieldSpecified = value;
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
                    else if (reader.LocalName == "PanTilt")
                    {
                        this.PanTilt = Convert.ToBoolean(reader.ReadString());
                        this.PanTiltSpecified = true;
                    }
                    else if (reader.LocalName == "Zoom")
                    {
                        this.Zoom = Convert.ToBoolean(reader.ReadString());
                        this.ZoomSpecified = true;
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
