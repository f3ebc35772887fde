using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Ion.Soap.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;

namespace Ion.Services.Web.OnVif.Media2
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat")]
    public class GetAudioSourceConfigurationOptions : OnVifBase, IXmlSerializable
    {

        private string configurationTokenField;

        private string profileTokenField;

        public override OnVifAccess GetAccessLevel { get { return OnVifAccess.readmedia; } }

        /// <remarks/>
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetAudioSourceConfigurationOptionsResponse response = new GetAudioSourceConfigurationOptionsResponse();
            AudioSourceConfiguration source = null;
            OnVifHelper.GetMediaInstance().UpdateAudioSourceConfiguration2(null);

            if (this.profileTokenField != null)
            {
                MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);
                if (profile != null)
                {
                    if (profile.Configurations.AudioSource != null)
                    {
                        source = profile.Configurations.AudioSource;
                    }
                }
                else
                {
                    throw new SoapException("GetAudioSourceConfigurationOptions", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoProfile,
                                            SoapFaultDetail.NoProfile);
                }
            }

            if (this.profileTokenField == null && this.configurationTokenField != null)
            {
                source = OnVifHelper.GetMediaInstance().GetAudioSourceConfiguration(this.configurationTokenField);
                if (source == null)
                {
                    throw new SoapException("GetAudioSourceConfigurationOptions", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }

            IServiceManager sm = ServiceManager.GetInstance();
            List<string> list = new List<string>();
            if (source != null)
            {
                PropertyDescription pd = sm.GetPropertyDescription(source.token + ".enabled");
                if (pd != null && Convert.ToBoolean(pd.Value))
                {
                    list.Add(source.token);
                }
            }
            else
            {
                sm.GetPropertyInstanceNames("audioinput_", true).ForEach(x =>
                {
                    PropertyDescription pd = sm.GetPropertyDescription(x + ".enabled");
                    if (pd != null && Convert.ToBoolean(pd.Value))
                    {
                        list.Add(x);
                    }
                });
            }

            response.Options = new AudioSourceConfigurationOptions();
            response.Options.InputTokensAvailable = list.ToArray();

            return OnVifService.Serialize(response);
        }

        /// <remarks/>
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

        /// <remarks/>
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

        /// <remarks/>
        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        /// <remarks/>
        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "ProfileToken")
                    {
                        this.profileTokenField = reader.ReadString();
                    }
                    else if (reader.LocalName == "ConfigurationToken")
                    {
                        this.configurationTokenField = reader.ReadString();
                    }
                }
            }
        }

        /// <remarks/>
        public void WriteXml(XmlWriter writer)
        {
            throw new NotImplementedException();
        }
    }

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class GetAudioSourceConfigurationOptionsResponse
    {
        private AudioSourceConfigurationOptions optionsField;

        /// <remarks/>
        public AudioSourceConfigurationOptions Options
        {
            get
            {
                return this.optionsField;
            }
            set
            {
                this.optionsField = value;
            }
        }
    }
}
