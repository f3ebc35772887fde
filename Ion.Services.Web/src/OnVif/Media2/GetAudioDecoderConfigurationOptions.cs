namespace Ion.Services.Web.OnVif.Media2
{
    using System;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Media2.Common;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Media.Common;
    using Ion.Framework.Core;
    using Ion.Services.Web.OnVif;
    using Ion.Soap.Common;
    using System.Collections.Generic;
    using System.Linq;
    using Ion.Services.Core.Common;

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot("GetAudioDecoderConfigurationOptions", Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetAudioDecoderConfigurationOptions : OnVifBase, IXmlSerializable
    {
        private string configurationTokenField;
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override Uri GetIonApiRequest(HttpContext context)
        {
            if (!String.IsNullOrEmpty(configurationTokenField))
            {
                AudioDecoderConfiguration config = OnVifHelper.GetMediaInstance().GetAudioDecoderConfiguration(configurationTokenField);
                if (config == null)
                {
                    throw new SoapException(MethodBase.GetCurrentMethod().DeclaringType.Name,
                                            SoapErrorCode.Sender,
                                            SoapErrorSubCode.InvalidArgVal,
                                            SoapErrorSubSubCode.NoToken,
                                            SoapFaultDetail.NoConfig);
                }
            }
            else if (!String.IsNullOrEmpty(profileTokenField))
            {
                MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(profileTokenField);
                if (profile == null)
                {
                    throw new SoapException(MethodBase.GetCurrentMethod().DeclaringType.Name,
                                            SoapErrorCode.Sender,
                                            SoapErrorSubCode.InvalidArgVal,
                                            SoapErrorSubSubCode.NoToken,
                                            SoapFaultDetail.NoConfig);
                }
            }

            UriBuilder uri = new UriBuilder(base.GetIonApiRequest(context));
            return uri.Uri;
        }
        
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetAudioDecoderConfigurationOptionsResponse response = new GetAudioDecoderConfigurationOptionsResponse();
            List<AudioDecoderConfiguration> availableConfigs = new List<AudioDecoderConfiguration>();

            if (!String.IsNullOrEmpty(configurationTokenField))
            {
                availableConfigs.Add(OnVifHelper.GetMediaInstance().GetAudioDecoderConfiguration(configurationTokenField));
            }
            else if (!String.IsNullOrEmpty(profileTokenField))
            {
                MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(profileTokenField);
                if (profile != null && profile.Configurations != null && profile.Configurations.AudioDecoder != null)
                {
                    var token = profile.Configurations.AudioDecoder.token;
                    availableConfigs.Add(OnVifHelper.GetMediaInstance().GetAudioDecoderConfiguration(token));
                }
                else
                {
                    availableConfigs.AddRange(OnVifHelper.GetMediaInstance().GetAudioDecoderConfigurations);
                }
            }
            else
            {
                availableConfigs.AddRange(OnVifHelper.GetMediaInstance().GetAudioDecoderConfigurations);
            }

            IServiceManager sm = ServiceManager.GetInstance();
            List<AudioDecoderConfigurationOptions> options = new List<AudioDecoderConfigurationOptions>();
            for (int i = 0; i < availableConfigs.Count; ++i)
            {
                var configTab = availableConfigs[i].token.Split(new char[]{'.'}, StringSplitOptions.RemoveEmptyEntries);

                var pd = sm.GetPropertyDescription(configTab[0] + ".codecs");
                if (pd != null)
                {
                    var codecs = pd.Value.ToString().Split(new Char[]{pd.PossibleValueSeparator}, StringSplitOptions.RemoveEmptyEntries);
                    if (codecs.Length > 0)
                    {
                        foreach (var codec in codecs)
                        {
                            AudioDecoderConfigurationOptions opt = null;
                            if (String.Compare(codec, "AAC", true) == 0)
                            {
                                opt = new AudioDecoderConfigurationOptions();
                                opt.AACDecOptions = new AACDecOptions();
                                opt.AACDecOptions.Bitrate = new int[]{16, 32, 64, 96, 128, 192, 256};

                                pd = sm.GetPropertyDescription(availableConfigs[i].token + ".samplings");
                                if (pd != null)
                                {
                                    opt.AACDecOptions.SampleRateRange = Convert.ToString(pd.Value).Split(',').Select(y=>Int32.Parse(y) / 1000).ToArray();
                                }
                            }
                            else if (String.Compare(codec, "G711", true) == 0)
                            {
                                opt = new AudioDecoderConfigurationOptions();
                                opt.G711DecOptions = new G711DecOptions();
                                opt.G711DecOptions.Bitrate = new Int32[]{16};
                                opt.G711DecOptions.SampleRateRange = new Int32[]{8};
                            }

                            if (opt != null)
                            {
                                options.Add(opt);
                            }
                        }
                    }
                }
            }

            response.Options = options.ToArray();

            return OnVifService.Serialize(response);
        }

        public string ConfigurationToken
        {
            get { return this.configurationTokenField; }
            set { this.configurationTokenField = value; }
        }

        public string ProfileToken
        {
            get { return this.profileTokenField; }
            set { this.profileTokenField = value; }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "ConfigurationToken")
                    {
                        configurationTokenField = reader.ReadString();
                    }
                    else if (reader.LocalName == "ProfileToken")
                    {
                        profileTokenField = reader.ReadString();
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }
    }
    #region [GetAudioDecoderConfigurationOptionsResponse]
    
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot("GetAudioDecoderConfigurationOptionsResponse", Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class GetAudioDecoderConfigurationOptionsResponse : IXmlSerializable
    {
        private AudioDecoderConfigurationOptions[] optionsField;

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            throw new NotSupportedException();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(nameof(GetAudioDecoderConfigurationOptionsResponse), OnVifService.MEDIANAMESPACE2);
            
            foreach (AudioDecoderConfigurationOptions cfgopt in this.optionsField)
            {
                writer.WriteStartElement(nameof(Options), OnVifService.MEDIANAMESPACE2);
                cfgopt.WriteXml(writer);
                writer.WriteEndElement();
            }
            
            writer.WriteEndElement();
        }
        
        [XmlElement("Options")]
        public AudioDecoderConfigurationOptions[] Options
        {
            get { return this.optionsField; }
            set { this.optionsField = value; }
        }
    }

    #endregion
}
