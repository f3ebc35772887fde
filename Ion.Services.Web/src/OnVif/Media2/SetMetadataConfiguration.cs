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
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", false)]
    public class SetMetadataConfiguration : OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private MetadataConfiguration configurationField;

        /// <summary>
        /// Converts Onvif request to IONAPI request where necessary
        /// </summary>
        /// <returns></returns>
        public override string TranslateRequest()
        {
            // fetch the current configuration settings
            MetadataConfiguration currentConfiguration =
               OnVifHelper.GetAnalyticInstance().GetMetadataConfiguration(this.configurationField.token);
            if (currentConfiguration == null)
            {
                throw new SoapException(
                    "SetMetadataConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.NoConfig,
                    SoapFaultDetail.NoConfig);
            }

            var paramString = new System.Text.StringBuilder();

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
                    "SetMetadataConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.ConfigModify,
                    SoapFaultDetail.ConfigModify);
            }

            OnVifHelper.GetAnalyticInstance().UpdateMetadataConfiguration2(this.configurationField);
            OnVifHelper.GetMediaInstance().SendMediaConfigurationChangedEvent(this.configurationField.token, "Metadata");
            return base.SerializeXmlResponse(new SetMetadataConfigurationResponse(), 1024);
        }

        /// <remarks/>
        public MetadataConfiguration Configuration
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

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Configuration")
                {
                    this.configurationField = new MetadataConfiguration();
                    reader.MoveToAttribute("token");
                    this.configurationField.token = reader.Value;

                    reader.MoveToElement();

                    this.configurationField.ReadXml(reader.ReadSubtree());
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
