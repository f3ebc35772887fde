namespace Ion.Services.Web.OnVif.Media
{
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;
    using Ion.Framework.Core;
    using Ion.Framework.Service;

    using System;
    using System.Text;
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public partial class SetMetadataConfiguration: OnVifBase
    {
        private MetadataConfiguration configurationField;

        private bool forcePersistenceField;

        public MetadataConfiguration Configuration
        {
            get
            {
                return configurationField;
            }
            set
            {
                configurationField = value;
            }
        }

        public bool ForcePersistence
        {
            get
            {
                return forcePersistenceField;
            }
            set
            {
                forcePersistenceField = value;
            }
        }

        public override OnVifAccess GetAccessLevel => OnVifAccess.actuate;

        public override string TranslateRequest()
        {
            var config = OnVifHelper.GetAnalyticInstance().GetMetadataConfiguration(configurationField.token);
            if (config == null)
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
            }
            
            var payload = new StringBuilder();
            return GenerateSetParamsPayload(payload.ToString());
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            if (!OnVifHelper.GetInstance().ValidateRequestArgs(args))
            {
                throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
            }

            OnVifHelper.GetAnalyticInstance().UpdateMetadataConfiguration2(configurationField);
            var response = new SetMetadataConfigurationResponse();
            OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetMetadataConfigurations);
            return SerializeXmlResponse(response, bufferSize: 1024);
        }
    }
}
