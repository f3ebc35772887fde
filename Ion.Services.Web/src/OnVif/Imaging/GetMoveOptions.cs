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
    [XmlRootAttribute("GetMoveOptions", Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    [IonApiMappingRequestAttribute("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetMoveOptions : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        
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
                if(OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(videoSourceTokenField) == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoSource, SoapFaultDetail.NoSource);
                }
            }

            Ion.Framework.BoardInfoWrapper.GetBoardFamily();

			GetMoveOptionsResponse response = new GetMoveOptionsResponse();
			response.MoveOptions = new MoveOptions20();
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
                if ((supportedOptions & ImagingMoveOptions.Continuous) == ImagingMoveOptions.Continuous)
                {
                    response.MoveOptions.Continuous = new ContinuousFocusOptions();
                    response.MoveOptions.Continuous.Speed = new FloatRange();
                    response.MoveOptions.Continuous.Speed.Min = -1;
                    response.MoveOptions.Continuous.Speed.Max = 1;
                }

                if ((supportedOptions & ImagingMoveOptions.Relative) == ImagingMoveOptions.Relative)
                {
                    response.MoveOptions.Relative = new RelativeFocusOptions20();
                    response.MoveOptions.Relative.Distance = new FloatRange();
                    response.MoveOptions.Relative.Distance.Min = Convert.ToSingle(-65535) / 100;
					response.MoveOptions.Relative.Distance.Max = Convert.ToSingle(65535) / 100;
                }

                if ((supportedOptions & ImagingMoveOptions.Absolute) == ImagingMoveOptions.Absolute)
                {
                    response.MoveOptions.Absolute = new AbsoluteFocusOptions();
                    response.MoveOptions.Absolute.Position = new FloatRange();
                    response.MoveOptions.Absolute.Position.Min = Convert.ToSingle(0) / 100;
                    response.MoveOptions.Absolute.Position.Max = Convert.ToSingle(65535) / 100;
                }
            }
            else
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoSource, SoapFaultDetail.NoSource);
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

        #region IXmlSerializable implementation
        
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (reader.LocalName == "VideoSourceToken")
                    {
                        this.VideoSourceToken = reader.ReadString();
                    }
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new System.NotSupportedException();
        }
        #endregion
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/imaging/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute("GetMoveOptionsResponse", Namespace="http://www.onvif.org/ver20/imaging/wsdl", IsNullable=false)]
    public class GetMoveOptionsResponse {
        
        private Ion.Services.Web.OnVif.Common.MoveOptions20 moveOptionsField;

        public Ion.Services.Web.OnVif.Common.MoveOptions20 MoveOptions {
            get {
                return this.moveOptionsField;
            }
            set {
                this.moveOptionsField = value;
            }
        }
    }
}
