namespace Ion.Services.Web.OnVif.Media
{
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using System;
    using System.Text;
    using System.Xml.Serialization;
    using Framework.Service;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public partial class SetAudioOutputConfiguration : OnVifBase
    {
        
        private AudioOutputConfiguration configurationField;
        
        private bool forcePersistenceField;
        
        public AudioOutputConfiguration Configuration {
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

        public override string TranslateRequest()
        {
            var payload = new StringBuilder();
            m_MustSave = forcePersistenceField;
            var dbaudioOutputConfiguration = OnVifHelper.GetMediaInstance().GetAudioOutputConfiguration(configurationField.token);
            if (dbaudioOutputConfiguration == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }

            payload.AppendFormat("{0}.{1}={2}{3}", configurationField.token, "gain", configurationField.OutputLevel, Environment.NewLine);

            dbaudioOutputConfiguration.OutputLevel = configurationField.OutputLevel;
            dbaudioOutputConfiguration.Name = configurationField.Name;

            return GenerateSetParamsPayload(payload.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            if (!OnVifHelper.GetInstance().ValidateRequestArgs(args))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
            }

            OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetAudioOutputConfigurations);
            return SerializeXmlResponse(new SetAudioOutputConfigurationResponse(), bufferSize: 1024);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    public partial class SetAudioOutputConfigurationResponse
    {
    }
}
