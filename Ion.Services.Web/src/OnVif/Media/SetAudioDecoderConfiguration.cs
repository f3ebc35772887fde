namespace Ion.Services.Web.OnVif.Media
{
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using System;
    using System.Text;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", false)]
    public partial class SetAudioDecoderConfiguration : OnVifBase
    {
        
        private AudioDecoderConfiguration configurationField;
        
        private bool forcePersistenceField;
        
        public AudioDecoderConfiguration Configuration {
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

            return GenerateSetParamsPayload(payload.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetAudioDecoderConfigurations);
            return SerializeXmlResponse(new SetAudioDecoderConfigurationResponse(), bufferSize: 1024);
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    public partial class SetAudioDecoderConfigurationResponse
    {
    }
}
