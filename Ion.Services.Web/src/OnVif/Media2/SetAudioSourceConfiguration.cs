namespace Ion.Services.Web.OnVif.Media2
{
    using Ion.Framework.Core;
    using Ion.Soap.Common;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif;
    using Ion.Services.Web.OnVif.Common;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetAudioSourceConfiguration : OnVifBase
    {
        /// <remarks/>
        private AudioSourceConfiguration configurationField;

        /// <summary>
        /// Converts Onvif request to IONAPI request where necessary
        /// </summary>
        /// <returns></returns>
        public override string TranslateRequest()
        {
            AudioSourceConfiguration currentConfiguration =
               OnVifHelper.GetMediaInstance().GetAudioSourceConfiguration(this.configurationField.SourceToken);
            if (currentConfiguration == null)
            {
                throw new SoapException(
                    "SetAudioSourceConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.NoConfig,
                    SoapFaultDetail.NoConfig);
            }

            if (currentConfiguration.SourceToken != this.configurationField.SourceToken)
            {
                // This Profile does not allow this config
                throw new SoapException(
                    "SetAudioSourceConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.ConfigModify,
                    SoapFaultDetail.ConfigModify);
            }

            var paramString = new System.Text.StringBuilder();

            paramString.Append(this.configurationField.SourceToken + ".customname=" + SingleLine(this.configurationField.Name) + Environment.NewLine);

            // The AudioSourceConfiguration has nothing that is set in the ProfileConfiguration.xml, so just set the MustSave variable
            m_MustSave = true;

            return base.GenerateSetParamsPayload(paramString.ToString());
        }
        /// <summary>
        /// Deserializes/Serializes ION API requests
        /// </summary>
        /// <returns>Deserialied Object</returns>
        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            if (OnVifHelper.GetInstance().ValidateRequestArgs(args) == false)
            {
                throw new SoapException(
                    "SetAudioSourceConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.ConfigModify,
                    SoapFaultDetail.ConfigModify);
            }

          OnVifHelper.GetMediaInstance().UpdateAudioSourceConfiguration2(this.configurationField.token);
          OnVifHelper.GetMediaInstance().SendMediaConfigurationChangedEvent(this.configurationField.SourceToken, "AudioSource");
          return base.SerializeXmlResponse(new SetAudioSourceConfigurationResponse(), 1024);
        }

        private static string SingleLine(string value)
        {
            return value == null ? null : new string(value.Where(c => !char.IsControl(c)).ToArray());
        }

        /// <remarks/>
        public AudioSourceConfiguration Configuration
        {
            get
            {
                return this.configurationField;
            }
            set
            {
                this.configurationField = value;
            }
        }
    }
}
