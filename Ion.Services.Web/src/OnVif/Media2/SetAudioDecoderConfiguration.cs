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
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetAudioDecoderConfiguration : OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private AudioDecoderConfiguration configurationField;

        /// <summary>
        /// Converts Onvif request to IONAPI request where necessary
        /// </summary>
        /// <returns></returns>
        public override string TranslateRequest()
        {
            AudioDecoderConfiguration currentConfiguration =
               OnVifHelper.GetMediaInstance().GetAudioDecoderConfiguration(this.configurationField.token);

            if (currentConfiguration == null)
            {
                throw new SoapException(
                    "SetAudioDecoderConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.NoConfig,
                    SoapFaultDetail.NoConfig);
            }

            if (currentConfiguration.token != this.configurationField.token)
            {
                // This Profile does not allow this config
                throw new SoapException(
                    "SetAudioDecoderConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.ConfigModify,
                    SoapFaultDetail.ConfigModify);
            }

            var paramString = new StringBuilder();
            if (!string.IsNullOrEmpty(configurationField.Name))
            {
                paramString.AppendFormat("{0}.{1}={2}{3}", configurationField.token, "customname", SingleLine(configurationField.Name), Environment.NewLine);
            }

            // The AudioDecoderConfiguration has nothing that is set in the ProfileConfiguration.xml, so just set the MustSave variable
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
                    "SetAudioDecoderConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.ConfigModify,
                    SoapFaultDetail.ConfigModify);
            }

            OnVifHelper.GetMediaInstance().UpdateAudioDecoderConfiguration(this.configurationField.token);
            OnVifHelper.GetMediaInstance().SendMediaConfigurationChangedEvent(this.configurationField.token, "AudioDecoder");
            return base.SerializeXmlResponse(new SetAudioDecoderConfigurationResponse(), 1024);
        }

        private static string SingleLine(string value)
        {
            return value == null ? null : new string(value.Where(c => !char.IsControl(c)).ToArray());
        }

        /// <remarks/>
        public AudioDecoderConfiguration Configuration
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
                    this.configurationField = new AudioDecoderConfiguration();
                    this.configurationField.ReadXml(reader);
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
