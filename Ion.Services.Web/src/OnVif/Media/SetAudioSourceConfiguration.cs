namespace Ion.Services.Web.OnVif.Media {
    using System.Xml.Serialization;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", false)]
    public class SetAudioSourceConfiguration : OnVifBase {
        
        private AudioSourceConfiguration configurationField;

        private bool forcePersistenceField;

        public override string TranslateRequest()
        {
            var audioSourceConfig = OnVifHelper.GetMediaInstance().GetAudioSourceConfiguration(this.configurationField.token);
            if (audioSourceConfig == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                    SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }
            if (audioSourceConfig.SourceToken != this.configurationField.SourceToken)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgs,
                    SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
            }
            
            m_MustSave = this.forcePersistenceField;

            return GenerateSetParamsPayload(string.Empty);
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetAudioSourceConfigurations);
            return SerializeXmlResponse(new SetAudioSourceConfigurationResponse(), 1024);
        }

        public AudioSourceConfiguration Configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
        
        public bool ForcePersistence {
            get {
                return this.forcePersistenceField;
            }
            set {
                this.forcePersistenceField = value;
            }
        }
    }
}
