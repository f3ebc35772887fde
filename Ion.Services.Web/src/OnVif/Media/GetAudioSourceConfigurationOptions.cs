namespace Ion.Services.Web.OnVif.Media
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Core;
    using Framework.Core;
    using Framework.Helpers;
    using Framework.Service;
    using Ion.Framework;
    using Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Soap.Common;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=audioinput_*:*.enabled&format=noformat")]
    public partial class GetAudioSourceConfigurationOptions : OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
        private string configurationTokenField;
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel => OnVifAccess.readmedia;

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            var response = new GetAudioSourceConfigurationOptionsResponse();
            AudioSourceConfiguration config = null;

            foreach(var req in args.HttpComponentList)
            {
                OnVifHelper.GetMediaInstance().UpdateAudioSourceConfiguration(req.Name, args);
            }

            if (profileTokenField != null)
            {
                var profile = OnVifHelper.GetMediaInstance().GetProfile(profileTokenField);
                if (profile != null && profile.AudioSourceConfiguration != null)
                {
                    config = profile.AudioSourceConfiguration;
                }

                if (config == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoProfile, SoapFaultDetail.NoProfile);
                }
            }


            if (profileTokenField == null && configurationTokenField != null)
            {
                config = OnVifHelper.GetMediaInstance().GetAudioSourceConfiguration(configurationTokenField);
                if (config == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }

            if (configurationTokenField == null && profileTokenField == null)
            {
                config = OnVifHelper.GetMediaInstance().GetAudioSourceConfiguration("audioinput_1:0");

                if (config == null)
                {
                    throw new SoapException(SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }

            var heatAudioSources = args.HttpComponentList.FindAll(x => x.GetAttribute("enabled")?.PropertyDescription != null && Convert.ToBoolean(x.GetAttribute("enabled").PropertyDescription.Value));
            var audioSources = new List<string>();
            foreach (var heatAudioSource in heatAudioSources)
            {
                if (configurationTokenField != null)
                {
                    if (string.Compare(heatAudioSource.Name, configurationTokenField, true) == 0)
                    {
                        audioSources.Add(heatAudioSource.Name);
                    }
                }
                else
                {
                    audioSources.Add(heatAudioSource.Name);
                }
            }

            response.Options = new AudioSourceConfigurationOptions(); 
            response.Options.InputTokensAvailable = audioSources.ToArray();
            
            return OnVifService.Serialize(response);
        }

        public string ConfigurationToken
        {
            get
            {
                return this.configurationTokenField;
            }
            set
            {
                this.configurationTokenField = value;
            }
        }

        public string ProfileToken
        {
            get
            {
                return this.profileTokenField;
            }
            set
            {
                this.profileTokenField = value;
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema() {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader) {
            while (reader.Read()) {
                if (reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (reader.LocalName == "ProfileToken") {
                        this.profileTokenField = reader.ReadString();
                    }
                    else if (reader.LocalName == "ConfigurationToken") {
                        this.configurationTokenField = reader.ReadString();
                    }
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
            throw new System.NotImplementedException();
        }
    }
}
