namespace Ion.Services.Web.OnVif.Media2 {
    using System;
    using System.Xml.Serialization;
    using System.Text;
    using Ion.Framework.Service;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Services.Web.OnVif.Media2.Common;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.Core;
    using Ion.Soap.Common;
    using Ion.Common;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetAudioEncoderConfiguration : OnVifBase {
        
        private AudioEncoder2Configuration configurationField;

        public override string TranslateRequest() {

            StringBuilder resultBuilder = new StringBuilder();

            // Each parameter takes one line of the payload
            if (ContainsLineBreak(this.configurationField.token) || ContainsLineBreak(this.configurationField.Name) ||
                (null != this.configurationField.Multicast && null != this.configurationField.Multicast.Address && ContainsLineBreak(this.configurationField.Multicast.Address.IPv4Address))) {

                throw new SoapException("SetAudioEncoderConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
            }

            // Translate ONVIF parameters to Ion API parameters
            var encoderConfiguration = OnVifHelper.GetMediaInstance().GetAudioEncoder2Configuration(this.configurationField.token);
            if (null == encoderConfiguration) {

                throw new SoapException("SetAudioEncoderConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            m_MustSave = true;
            var encoderIdentifier = encoderConfiguration.token.Split(new char[] { ':', '.' }, StringSplitOptions.RemoveEmptyEntries);

            resultBuilder.Append(this.configurationField.token + ".customname=" + this.configurationField.Name + Environment.NewLine);
            resultBuilder.Append(String.Format("{0}.bitrate={1}{2}", this.configurationField.token, this.configurationField.Bitrate * 1000, Environment.NewLine));

            if (this.configurationField.Encoding == "PCMU") {

                resultBuilder.Append(this.configurationField.token + ".compression=G711" + Environment.NewLine);
                resultBuilder.Append(this.configurationField.token + ".law=ulaw" + Environment.NewLine);
            }
            else if (this.configurationField.Encoding == "MP4A-LATM") {

                resultBuilder.Append(this.configurationField.token + ".compression=AAC" + Environment.NewLine);
            }

            int sampleRate = (this.configurationField.SampleRate != 44) ? this.configurationField.SampleRate * 1000 : 44100;
            resultBuilder.Append(String.Format("{0}.sampling={1}{2}", this.configurationField.token, sampleRate, Environment.NewLine));

            if (this.configurationField.Multicast != null) {

                if (this.configurationField.Multicast.Address != null && !String.IsNullOrEmpty(this.configurationField.Multicast.Address.IPv4Address)) {

                    resultBuilder.Append(encoderIdentifier[0] + ".p2pconnection_1.enabled=true" + Environment.NewLine);
                    resultBuilder.Append(encoderIdentifier[0] + ".p2pconnection_1.dstaddress=" + this.configurationField.Multicast.Address.IPv4Address + Environment.NewLine);
                    resultBuilder.Append(String.Format("{0}.p2pconnection_1.dstport={1}{2}", encoderIdentifier[0], this.configurationField.Multicast.Port, Environment.NewLine));
                }
                else {

                    resultBuilder.Append(encoderIdentifier[0] + ".p2pconnection_1.enabled=false" + Environment.NewLine);

                }

            }
            else {

                resultBuilder.Append(encoderIdentifier[0] + ".p2pconnection_1.enabled=false" + Environment.NewLine);
            }

            return GenerateSetParamsPayload(resultBuilder.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args) {

            if (!OnVifHelper.GetInstance().ValidateRequestArgs(args)) {

                throw new SoapException("SetAudioEncoderConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.ConfigModify);
            }

            OnVifHelper.GetMediaInstance().UpdateAudioEncoder2Configuration(this.configurationField.token);
            OnVifHelper.GetMediaInstance().SendMediaConfigurationChangedEvent(this.configurationField.token, "AudioEncoder");

            return SerializeXmlResponse(new SetAudioEncoderConfigurationResponse(), 1024);
        }

        private static bool ContainsLineBreak(string value) {

            return null != value && value.IndexOfAny(new char[] { '\r', '\n' }) >= 0;
        }

        /// <remarks/>
        public AudioEncoder2Configuration Configuration {
            
            get {

                return this.configurationField;
            }
            
            set {

                this.configurationField = value;
            }
        }
    }
}
