namespace Ion.Services.Web.OnVif.Imaging {
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Services.Ports.Common;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [XmlRootAttribute("Move", Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    [IonApiMappingRequestAttribute("/services/io.ion", "action=ptz&source={0}&command=focus&subcommand={1}&format=text", false)]
    public class Move : OnVifBase {
        
        private string videoSourceTokenField;
        
        private Ion.Services.Web.OnVif.Common.FocusMove focusField;

        public override OnVifAccess GetAccessLevel {
			get {
				return OnVifAccess.actuate;
			}
		}
		
		public override string TranslateRequest()
		{
			this.m_MustSave = false;

			return String.Empty;
		}
		
		public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
		{
            //Check if the source passed in exists
            if (videoSourceTokenField != null)
            {
                if (OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(videoSourceTokenField) == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoSource, SoapFaultDetail.NoSource);
                }
            }

            IImagingControl imagingControl = null;
			IPtzControl ptzControl = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");        
			if ((ptzControl != null) && (ptzControl.IsPtzRegistered(videoSourceTokenField)))
			{
				imagingControl = ptzControl as IImagingControl;
			}
			else
			{
				imagingControl = ServiceManager.GetInstance().GetService("VideoInputManagerService") as IImagingControl;
			}
			if (imagingControl != null)
			{
                Ion.Framework.ImagingMoveOptions supportedOptions = imagingControl.SupportedImagingMoveOptions(videoSourceTokenField);
				if (this.focusField.Continuous != null)
				{
					if ((supportedOptions & ImagingMoveOptions.Continuous) != ImagingMoveOptions.Continuous)
					{
						throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
					}
					if (this.focusField.Continuous.Speed > 1.0 || this.focusField.Continuous.Speed < -1)
					{
						throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
					}
					float speed = this.focusField.Continuous.Speed;
					PtzFocusCommand focusCommand = PtzFocusCommand.Stop;
					if (focusField.Continuous.Speed > 0)
					{
						focusCommand = PtzFocusCommand.FocusInDir2;
					}
					else if (focusField.Continuous.Speed < 0)
					{
						speed = speed * -1;
						focusCommand = PtzFocusCommand.FocusInDir1;
					}					
					imagingControl.Focus(videoSourceTokenField, focusCommand, Convert.ToInt32(speed * 100));
				}
				else if (this.focusField.Absolute != null)
				{
					if ((supportedOptions & ImagingMoveOptions.Absolute) != ImagingMoveOptions.Absolute)
					{
						throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
					}

					IonLogger.GetInstance().Log(TraceModule.OnVif, TraceLevel.detail, "Absolute Move: {0}", this.focusField.Absolute.Position);

					if (this.focusField.Absolute.Position < Convert.ToSingle(-65535) / 100 || this.focusField.Absolute.Position > Convert.ToSingle(65535) / 100)
					{
						throw new Ion.Soap.Common.SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
					}
					imagingControl.GotoPosition(videoSourceTokenField, PtzPositionType.Absolute, new Dictionary<PtzPositionElement, int>() { { PtzPositionElement.Focus, Convert.ToInt32(this.focusField.Absolute.Position * 100) } });
				}
				else if (this.focusField.Relative != null)
				{
					if ((supportedOptions & ImagingMoveOptions.Relative) != ImagingMoveOptions.Relative)
					{
						throw new SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
					}

					if (this.focusField.Relative.Distance < Convert.ToSingle(-65535) / 100 || this.focusField.Relative.Distance > Convert.ToSingle(65535) / 100)
					{
						throw new Ion.Soap.Common.SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
					}

					imagingControl.GotoPosition(videoSourceTokenField, PtzPositionType.Relative, new Dictionary<PtzPositionElement, int>() { { PtzPositionElement.Focus, Convert.ToInt32(this.focusField.Relative.Distance * 100) } });
				}
			}
			else
			{
				throw new Ion.Soap.Common.SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
			}
			
			return SerializeXmlResponse(new Imaging.MoveResponse(), 1024);
		}

        public string VideoSourceToken {
            get {
                return this.videoSourceTokenField;
            }
            set {
                this.videoSourceTokenField = value;
            }
        }

        public Ion.Services.Web.OnVif.Common.FocusMove Focus {
            get {
                return this.focusField;
            }
            set {
                this.focusField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [XmlRootAttribute("MoveResponse", Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    public class MoveResponse : System.Xml.Serialization.IXmlSerializable {
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new System.NotSupportedException();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("MoveResponse", "http://www.onvif.org/ver20/imaging/wsdl");
            writer.WriteEndElement();
        }
    }
}
