namespace Ion.Services.Web.OnVif.Imaging {
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Logging;
    using Ion.Services.Ports.Common;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using System;
    using System.Xml.Serialization; 
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [XmlRootAttribute("GetStatus", Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    [IonApiMappingRequestAttribute("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat", false)]
    public class GetStatus : OnVifBase {
        
        private string videoSourceTokenField;

        public override OnVifAccess GetAccessLevel {
			get {
				return OnVifAccess.readmedia;
			}
		}
		
		public override string SerializeFromGetRequest(HttpRequestArgs args)
		{
            //Check if the source passed in exists
            if (videoSourceTokenField != null)
            {
                if (OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(videoSourceTokenField) == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoSource, SoapFaultDetail.NoSource);
                }
            }

			GetStatusResponse response = new GetStatusResponse();
			response.Status = new ImagingStatus20();
			response.Status.FocusStatus20 = new FocusStatus20();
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
				float? currentLevel = imagingControl.CurrentFocusLevel(videoSourceTokenField);
				IonLogger.GetInstance().Log(TraceModule.OnVifImaging, TraceLevel.debug, "OnVif:ptz.CurrentFocusLevel: {0}", currentLevel);
				if (currentLevel.HasValue)
				{
                    response.Status.FocusStatus20.Position = (float)currentLevel.Value / 100;
					response.Status.FocusStatus20.MoveStatus = MoveStatus.IDLE;
				}
				else
				{
					response.Status.FocusStatus20.MoveStatus = MoveStatus.UNKNOWN;
				}
			}
			else
			{
				throw new Ion.Soap.Common.SoapException(SoapErrorCode.Receiver, SoapErrorSubCode.ActionNotSupported, SoapErrorSubSubCode.ActionNotSupported, SoapFaultDetail.NoImagingForSource);
			}

			return OnVifService.Serialize(response);	
		}

        public string VideoSourceToken {
            get {
                return this.videoSourceTokenField;
            }
            set {
                this.videoSourceTokenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute("GetStatusResponse", Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    public class GetStatusResponse {
        
        private Ion.Services.Web.OnVif.Common.ImagingStatus20 statusField;

        public Ion.Services.Web.OnVif.Common.ImagingStatus20 Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
}
