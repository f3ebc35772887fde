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
    public class SetAudioOutputConfiguration : OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private AudioOutputConfiguration configurationField;

        /// <summary>
        /// Converts Onvif request to IONAPI request where necessary
        /// </summary>
        /// <returns></returns>
        public override string TranslateRequest()
        {
            AudioOutputConfiguration currentConfiguration =
               OnVifHelper.GetMediaInstance().GetAudioOutputConfiguration(this.configurationField.token);

            if (currentConfiguration == null)
            {
                throw new SoapException(
                    "SetAudioOutputConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.NoConfig,
                    SoapFaultDetail.NoConfig);
            }

            if (currentConfiguration.token != this.configurationField.token)
            {
                // This Profile does not allow this config
                throw new SoapException(
                    "SetAudioOutputConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.ConfigModify,
                    SoapFaultDetail.ConfigModify);
            }

            var paramString = new StringBuilder();
            if (!string.IsNullOrEmpty(configurationField.Name))
            {
                paramString.AppendFormat("{0}.{1}={2}{3}", SingleLine(configurationField.OutputToken), "customname", SingleLine(this.configurationField.Name), Environment.NewLine);
            }
            if (currentConfiguration != null)
            {
                paramString.AppendFormat("{0}.{1}={2}{3}", SingleLine(configurationField.OutputToken), "gain", configurationField.OutputLevel, Environment.NewLine);
            }

            // The AudioOutputConfiguration has nothing that is set in the ProfileConfiguration.xml, so just set the MustSave variable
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
                    "SetAudioOutputConfiguration",
                    SoapErrorCode.Sender,
                    SoapErrorSubCode.InvalidArgVal,
                    SoapErrorSubSubCode.ConfigModify,
                    SoapFaultDetail.ConfigModify);
            }

          OnVifHelper.GetMediaInstance().UpdateAudioOutputConfiguration(this.configurationField.token);
          OnVifHelper.GetMediaInstance().SendMediaConfigurationChangedEvent(this.configurationField.token, "AudioOutput");
          return base.SerializeXmlResponse(new SetAudioOutputConfigurationResponse(), 1024);
        }

        private static string SingleLine(string value)
        {
            return value == null ? null : new string(value.Where(c => !char.IsControl(c)).ToArray());
        }
        /// <remarks/>
        public AudioOutputConfiguration Configuration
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
                    this.configurationField = new AudioOutputConfiguration();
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
