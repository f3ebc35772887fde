using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Core.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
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
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat", false)]
    public class GetStatus: OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
		private string profileTokenField;

		public override OnVifAccess GetAccessLevel 
		{
			get
			{
				return OnVifAccess.readmedia;
			}
		}

		public override string SerializeFromGetRequest(HttpRequestArgs args)
		{
			GetStatusResponse response = new GetStatusResponse();

			string sourceToken = null;
			Profile deviceProfile = OnVifHelper.GetMediaInstance().GetProfile(profileTokenField);
			if(deviceProfile != null)
			{
				sourceToken = deviceProfile.VideoSourceConfiguration?.token;
			}
			else
			{
				MediaProfile mediaDeviceProfile = OnVifHelper.GetMediaInstance().GetMediaProfile(profileTokenField);
				if (mediaDeviceProfile != null && mediaDeviceProfile.Configurations != null && mediaDeviceProfile.Configurations.VideoSource != null)	{
					sourceToken = mediaDeviceProfile.Configurations.VideoSource.token;
				}
			}

			if (!string.IsNullOrEmpty(sourceToken))
			{
				response.PTZStatus = new PTZStatus();
				response.PTZStatus.MoveStatus = new PTZMoveStatus();
				response.PTZStatus.MoveStatus.PanTilt = MoveStatus.IDLE;
				response.PTZStatus.MoveStatus.PanTiltSpecified = true;
				response.PTZStatus.MoveStatus.Zoom = MoveStatus.IDLE;
				response.PTZStatus.MoveStatus.ZoomSpecified = true;

				IPtzControl ptzManager = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");
				if (ptzManager != null)
				{
					PtzMoveStatus panTiltMoveState = ptzManager.PanTiltMoveStatus(sourceToken);
					PtzMoveStatus zoomMoveState = ptzManager.ZoomMoveStatus(sourceToken);

					if (panTiltMoveState == PtzMoveStatus.moving)
					{
						response.PTZStatus.MoveStatus.PanTilt = MoveStatus.MOVING;
					}

					if (zoomMoveState == PtzMoveStatus.moving)
					{
						response.PTZStatus.MoveStatus.Zoom = MoveStatus.MOVING;
					}
				}

				IPtzPositionInformation mpInfo = ptzManager != null ? ptzManager.QueryPtzPosition(sourceToken) : null;

				if (mpInfo != null) {
					if (mpInfo.Present.HasFlag(PtzPositionInformationElements.Pan) && mpInfo.Present.HasFlag(PtzPositionInformationElements.Tilt)) {
						var panPosition = (float)mpInfo.Pan.Value / (float)mpInfo.Pan.Base;
						var tiltPosition = (float)mpInfo.Tilt.Value / (float)mpInfo.Tilt.Base;

						// Normalize pan and tilt from 0..359.99 to -1.f..1.f.
						// We allow for a bit of overlap so that we can properly represent situations where the home position 
						// is ~180 deg, a client adds a preset which doesn't quite get captured as 180.2 (for example) but 
						// instead is something like 179.9987 which is below 180.  When we ask for the position for that 
						// preset then, we wind up picking up 179.9987 which would be normalized to the negative side of
						// the pan/tilt axis.
						if (panPosition > 180)
							panPosition = ((359.990f - panPosition) / 180f) * -1f;
						else
							panPosition = panPosition / 180f;

						if (tiltPosition > 180)
							tiltPosition = ((359.990f - tiltPosition) / 180f) * -1f;
						else
							tiltPosition = tiltPosition / 180f;

						response.PTZStatus.Position = new PTZVector();
						response.PTZStatus.Position.PanTilt = new Vector2D();
						response.PTZStatus.Position.PanTilt.x = panPosition;
						response.PTZStatus.Position.PanTilt.y = tiltPosition;
						response.PTZStatus.Position.PanTilt.space = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace";
					}

					if (mpInfo.Present.HasFlag(PtzPositionInformationElements.Zoom)) {
						var zoomPosition = (float)mpInfo.Zoom.Value / (float)mpInfo.Zoom.Base;

						if (zoomPosition >= 0)
						{
							if (response.PTZStatus.Position == null)
								response.PTZStatus.Position = new PTZVector();

							response.PTZStatus.Position.Zoom = new Vector1D();
							response.PTZStatus.Position.Zoom.x = zoomPosition;
							response.PTZStatus.Position.Zoom.space = "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace";
						}
					}
				}

				response.PTZStatus.UtcTime = DateTime.UtcNow;
			}
			return OnVifService.Serialize(response);
		}

		/// <remarks/>
		public string ProfileToken
		{
			get
			{
				return profileTokenField;
			}
			set
			{
				profileTokenField = value;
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
				if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "ProfileToken")
					profileTokenField = reader.ReadString();
			}
		}

		/// <remarks/>
		public void WriteXml(System.Xml.XmlWriter writer)
		{
			throw new NotSupportedException();
		}
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/ptz/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/ptz/wsdl", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetStatusResponse
    {
        /// <remarks/>
        private PTZStatus pTZStatusField;

        /// <remarks/>
        public PTZStatus PTZStatus
        {
            get
            {
                return pTZStatusField;
            }
            set
            {
                pTZStatusField = value;
            }
        }
    }
    #endregion
}
