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
    public class SetVideoSourceConfiguration : OnVifBase {

        private VideoSourceConfiguration configurationField;

        public override string TranslateRequest() {

            StringBuilder resultBuilder = new StringBuilder();

            // Each parameter takes one line of the payload
            if (ContainsLineBreak(this.configurationField.token) || ContainsLineBreak(this.configurationField.Name)) {

                throw new SoapException("SetVideoSourceConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
            }

            // Translate ONVIF parameters to Ion API parameters
            m_MustSave = true;
            PropertyDescription desc = null;
            IServiceManager serviceManager = ServiceManager.GetInstance();

            // determine whether the source device is an HD video capture card
            bool isHDCaptureCard = false;
            desc = serviceManager.GetPropertyDescription(this.configurationField.token + ".hdsensor");

            if (null != desc) {

                isHDCaptureCard = true;
            }

            // if source is HD card, find digitalinputformat
            double highestFramerate = 0f;
            string digitalInputFormat = null;

            if (isHDCaptureCard) {

                desc = Ion.Framework.Core.ServiceManager.GetInstance().GetPropertyDescription(this.configurationField.token + ".digitalinputformat");

                foreach (var format in desc.PossibleValues.Split(desc.PossibleValueSeparator)) {

                    var possibleResolution = VideoHelper.GetResolutionFromDigitalInputFormat(format);
                    int width = 0;
                    int height = 0;
                    var resolutionComponents = possibleResolution.Split(new char[] { 'x' }, StringSplitOptions.RemoveEmptyEntries);

                    if (2 == resolutionComponents.Length) {

                        width = System.Convert.ToInt32(resolutionComponents[0]);
                        height = System.Convert.ToInt32(resolutionComponents[1]);

                        if (width == this.configurationField.Bounds.width && height == this.configurationField.Bounds.height) {

                            double frameRate = 0f;
                            frameRate = VideoHelper.GetHDSourceFrameRate(format);

                            if (frameRate > highestFramerate) {

                                highestFramerate = frameRate;
                                digitalInputFormat = format;
                            }
                        }
                    }
                }

                if (string.IsNullOrEmpty(digitalInputFormat)) {

                    // No such input format
                    throw new SoapException("SetVideoSourceConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
                }

                resultBuilder.AppendFormat("{0}.digitalinputformat={1}{2}", this.configurationField.token, digitalInputFormat, Environment.NewLine);
            }

            // Send Custom name for next call to GetProfiles/GetConfigurations
            if (!String.IsNullOrEmpty(this.configurationField.Name)) {

                resultBuilder.AppendFormat("{0}.customname={1}{2}", this.configurationField.token, this.configurationField.Name, Environment.NewLine);
            }

            return GenerateSetParamsPayload(resultBuilder.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args) {

            if (!OnVifHelper.GetInstance().ValidateRequestArgs(args)) {

                throw new SoapException("SetVideoSourceConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
            }

            OnVifHelper.GetMediaInstance().UpdateVideoSourceConfiguration2(this.configurationField.token);
            OnVifHelper.GetMediaInstance().SendMediaConfigurationChangedEvent(this.configurationField.token, "VideoSource");

            return SerializeXmlResponse(new SetVideoSourceConfigurationResponse(), 1024);
        }

        private static bool ContainsLineBreak(string value) {

            return null != value && value.IndexOfAny(new char[] { '\r', '\n' }) >= 0;
        }

        /// <remarks/>
        public VideoSourceConfiguration Configuration {
            
            get {

                return this.configurationField;
            }
            
            set {

                this.configurationField = value;
            }
        }
    }
}
