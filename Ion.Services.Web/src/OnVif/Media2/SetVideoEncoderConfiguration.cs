namespace Ion.Services.Web.OnVif.Media2 {
    using System;
    using System.Xml.Serialization;
    using System.Text;
    using Ion.Framework.Service;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Media2.Common;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using Ion.Common;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetVideoEncoderConfiguration : OnVifBase {

        private VideoEncoder2Configuration configurationField;
        
        public override string TranslateRequest() {

            StringBuilder resultBuilder = new StringBuilder();
            
            // Each parameter takes one line of the payload
            if (ContainsLineBreak(this.configurationField.token) || ContainsLineBreak(this.configurationField.Name) || ContainsLineBreak(this.configurationField.Profile)) {

                throw new SoapException("SetVideoEncoderConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
            }

            // Translate ONVIF parameters to Ion API parameters
            m_MustSave = true;
            VideoEncoder2Configuration encoderConfig = OnVifHelper.GetMediaInstance().GetVideoEncoder2Configuration(this.configurationField.token);
            if (null == encoderConfig) {

                throw new SoapException("SetVideoEncoderConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            var encoderIdentifier = encoderConfig.token.Split(new char[] { ':', '.' }, StringSplitOptions.RemoveEmptyEntries);
            
            // H26% specific parameters //
            if (encoderConfig.Encoding.StartsWith("H26")) {

                if (this.configurationField.GovLengthSpecified) {
                
                    resultBuilder.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "intrainterval", this.configurationField.GovLength, Environment.NewLine);
                }

                if (!String.IsNullOrEmpty(this.configurationField.Profile)) {

                    resultBuilder.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "profile", this.configurationField.Profile.ToLower(), Environment.NewLine);
                }
            }

            // JPEG specific parameters
            if (encoderConfig.Encoding.StartsWith("JPEG") && this.configurationField.Quality > 0) {

                resultBuilder.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "quality", Math.Round(this.configurationField.Quality), Environment.NewLine);
            }

            // Send Custom name for next call to GetProfiles/GetConfigurations
            if (!String.IsNullOrEmpty(this.configurationField.Name)) {

                resultBuilder.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "customname", this.configurationField.Name, Environment.NewLine);
            }

            // Resolution
            string resolution = String.Format("{0}x{1}", this.configurationField.Resolution.Width, this.configurationField.Resolution.Height);
            string litteralForm = VideoHelper.GetLitteralResolution(resolution);

            if (String.Empty != litteralForm) {

                resolution = litteralForm;
            }

            resultBuilder.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "resolution", resolution, Environment.NewLine);
            
            //Rate Control parameters
            if (null != this.configurationField.RateControl) {

                // framerate
                IServiceManager serviceManager = ServiceManager.GetInstance();
                var framerateList = System.Convert.ToString(serviceManager.GetPropertyDescription(this.configurationField.token + ".frameratelist").Value).Split(new char[] { ',' });
                var framerateMax = System.Convert.ToInt32(framerateList[framerateList.Length - 1]);

                if (this.configurationField.RateControl.FrameRateLimit > framerateMax) {

                    this.configurationField.RateControl.FrameRateLimit = framerateMax;
                }

                resultBuilder.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "framerate", this.configurationField.RateControl.FrameRateLimit, Environment.NewLine);
                
                // bitrate
                var bitrateMax = System.Convert.ToInt32(serviceManager.GetPropertyDescription(this.configurationField.token + ".maxbitrate").Value);

                if (this.configurationField.RateControl.BitrateLimit > bitrateMax) {

                    this.configurationField.RateControl.BitrateLimit = bitrateMax;
                }

                resultBuilder.AppendFormat("{0}.{1}={2}{3}", this.configurationField.token, "bitrate", this.configurationField.RateControl.BitrateLimit * 1000, Environment.NewLine);
            }

            // Multicast parameters
            int connectionIndex = System.Convert.ToInt32(encoderIdentifier[encoderIdentifier.Length - 1].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[1]);

            if (null != this.configurationField.Multicast && null != this.configurationField.Multicast.Address && !String.IsNullOrEmpty(this.configurationField.Multicast.Address.IPv4Address)) {

                if (this.configurationField.Multicast.Port < 0 || this.configurationField.Multicast.Port > UInt16.MaxValue) {

                    throw new SoapException("SetVideoEncoderConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
                }

                var ipAddress = IPAddressEx.TryParse(this.configurationField.Multicast.Address.IPv4Address);

                if (null == ipAddress || (!ipAddress.IsIPv4Multicast && (0 != String.Compare("0.0.0.0", this.configurationField.Multicast.Address.IPv4Address)))) {

                    throw new SoapException("SetVideoEncoderConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
                }

                if (connectionIndex > 0) {

                    resultBuilder.AppendFormat("{0}:{1}.p2pconnection_{2}.srcencoder={3}{4}", encoderIdentifier[0], encoderIdentifier[1], connectionIndex, encoderIdentifier[2], Environment.NewLine);

                    if (0 != String.Compare("0.0.0.0", this.configurationField.Multicast.Address.IPv4Address)) {

                        resultBuilder.AppendFormat("{0}:{1}.p2pconnection_{2}.dstaddress={3}{4}", encoderIdentifier[0], encoderIdentifier[1], connectionIndex, this.configurationField.Multicast.Address.IPv4Address, Environment.NewLine);
                        resultBuilder.AppendFormat("{0}:{1}.p2pconnection_{2}.dstport={3}{4}", encoderIdentifier[0], encoderIdentifier[1], connectionIndex, this.configurationField.Multicast.Port, Environment.NewLine);

                        resultBuilder.AppendFormat("{0}.multicastipaddress={1}{2}", this.configurationField.token, this.configurationField.Multicast.Address.IPv4Address, Environment.NewLine);
                        resultBuilder.AppendFormat("{0}.multicastport={1}{2}", this.configurationField.token, this.configurationField.Multicast.Port, Environment.NewLine);
                    }

                    if (this.configurationField.Multicast.AutoStart && 0 != String.Compare("0.0.0.0", this.configurationField.Multicast.Address.IPv4Address)) {
                    
                        resultBuilder.AppendFormat("{0}:{1}.p2pconnection_{2}.enabled=true{3}", encoderIdentifier[0], encoderIdentifier[1], connectionIndex, Environment.NewLine);
                    }
                    else {

                        resultBuilder.AppendFormat("{0}:{1}.p2pconnection_{2}.enabled=false{3}", encoderIdentifier[0], encoderIdentifier[1], connectionIndex, Environment.NewLine);
                    }
                }
            }
            else if (connectionIndex > 0) {
                
                resultBuilder.AppendFormat("{0}:{1}.p2pconnection_{2}.enabled=false{3}", encoderIdentifier[0], encoderIdentifier[1], connectionIndex, Environment.NewLine);
            }

            return GenerateSetParamsPayload(resultBuilder.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args) {

            if (!OnVifHelper.GetInstance().ValidateRequestArgs(args)) {

                throw new SoapException("SetVideoEncoderConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
            }

            OnVifHelper.GetMediaInstance().UpdateVideoEncoder2Configuration(this.configurationField.token);
            OnVifHelper.GetMediaInstance().SendMediaConfigurationChangedEvent(this.configurationField.token, "VideoEncoder");

            return SerializeXmlResponse(new SetVideoEncoderConfigurationResponse(), 1024);
        }

        private static bool ContainsLineBreak(string value) {

            return null != value && value.IndexOfAny(new char[] { '\r', '\n' }) >= 0;
        }

        /// <remarks/>
        public VideoEncoder2Configuration Configuration {
            
            get {

                return this.configurationField;
            }
            
            set {

                this.configurationField = value;
            }
        }
    }
}
