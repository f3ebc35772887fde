using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using Ion.Soap.Common;
using System;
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
    public class ContinuousMove : OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
        private string profileTokenField;

        private PTZSpeed velocityField;

        private string timeoutField;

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
			if (!string.IsNullOrEmpty(sourceToken))
            {
				if(ptzConfiguration == null)
				{
					// The device profile doesn't have PTZ configuration
					throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.PTZNotSupported, SoapFaultDetail.PTZNotSupported);
				}

				IPtzControl ptzManager = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");

                if (!string.IsNullOrEmpty(timeoutField))
                {
                    TimeSpan timeout = System.Xml.XmlConvert.ToTimeSpan(timeoutField);
                    ptzManager.EnableMoveCommandTimeout = true;
                    ptzManager.MoveCommandTimeout = Convert.ToInt32(timeout.TotalSeconds == 0.0 ? 1.0 : timeout.TotalSeconds);
                }
                var panTiltMove = PtzMoveCommand.None;
                var zoomMove = PtzZoomCommand.None;
                int xVelocity = 0;
                int yVelocity = 0;
                int rotateVelocity = 0;
                int zoomVelocity = 0;

                if (velocityField.PanTilt != null)
                {
                    xVelocity = Convert.ToInt32(Math.Round(velocityField.PanTilt.x * 100));
                    yVelocity = Convert.ToInt32(Math.Round(velocityField.PanTilt.y * 100));

                    if (xVelocity != 0 || yVelocity != 0)
                    {
                        if (xVelocity > 0)
                        {
                            panTiltMove |= PtzMoveCommand.Right;
                        }
                        else if (xVelocity < 0)
                        {
                            panTiltMove |= PtzMoveCommand.Left;
                            xVelocity *= -1;
                        }

                        if (yVelocity > 0)
                        {
                            panTiltMove |= PtzMoveCommand.Up;
                        }
                        else if (yVelocity < 0)
                        {
                            panTiltMove |= PtzMoveCommand.Down;
                            yVelocity *= -1;
                        }
                    }
                    else
                    {
                        panTiltMove = PtzMoveCommand.Stop;
                    }
                } 

                if (velocityField.Zoom != null)
                {
                    zoomVelocity = Convert.ToInt32(Math.Round(velocityField.Zoom.x * 100));

                    if (velocityField.Zoom.x < 0)
                    {
                        zoomMove = PtzZoomCommand.ZoomOut;
                        zoomVelocity *= -1;
                    }
                    else if (velocityField.Zoom.x > 0)
                    {
                        zoomMove = PtzZoomCommand.ZoomIn;
                    }
                    else
                    {
                        zoomMove = PtzZoomCommand.Stop;
                    }
                }

                ptzManager.Move(sourceToken, panTiltMove, xVelocity, yVelocity, rotateVelocity, zoomMove, zoomVelocity);
            }

            ContinuousMoveResponse response = new ContinuousMoveResponse();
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
        public PTZSpeed Velocity
        {
            get
            {
                return this.velocityField;
            }
            set
            {
                this.velocityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "duration")]
        public string Timeout
        {
            get
            {
                return this.timeoutField;
            }
            set
            {
                this.timeoutField = value;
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
            PTZSpeed velocity = new PTZSpeed();
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (reader.LocalName == "ProfileToken")
                        this.ProfileToken = reader.ReadString();
                    else if (reader.LocalName == "PanTilt")
                    {
                        velocity.PanTilt = new Vector2D();
                        reader.MoveToAttribute("x");
                        velocity.PanTilt.x = System.Xml.XmlConvert.ToSingle(reader.Value);
                        reader.MoveToAttribute("y");
                        velocity.PanTilt.y = System.Xml.XmlConvert.ToSingle(reader.Value);
                        Velocity = velocity;
                    }
                    else if (reader.LocalName == "Zoom")
                    {
                        velocity.Zoom = new Vector1D();
                        reader.MoveToAttribute("x");
                        velocity.Zoom.x = System.Xml.XmlConvert.ToSingle(reader.Value);
                        Velocity = velocity;
                    }
                    else if (reader.LocalName == "Timeout")
                    {
                        Timeout = reader.ReadString().Trim();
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
