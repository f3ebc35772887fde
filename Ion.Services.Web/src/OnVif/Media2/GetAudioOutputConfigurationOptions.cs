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

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot("GetAudioOutputConfigurationOptions", Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetAudioOutputConfigurationOptions : OnVifBase, IXmlSerializable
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
                AudioOutputConfiguration config = OnVifHelper.GetMediaInstance().GetAudioOutputConfiguration(configurationTokenField);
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
            GetAudioOutputConfigurationOptionsResponse response = new GetAudioOutputConfigurationOptionsResponse();
            List<AudioOutputConfiguration> configurationsAvail = new List<AudioOutputConfiguration>();
            
            if (!String.IsNullOrEmpty(configurationTokenField))
            {
                configurationsAvail.Add(OnVifHelper.GetMediaInstance().GetAudioOutputConfiguration(configurationTokenField));
            }
            else if (!String.IsNullOrEmpty(profileTokenField))
            {
                MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(profileTokenField);
                if (profile != null && profile.Configurations != null && profile.Configurations.AudioOutput != null)
                {
                    var token = profile.Configurations.AudioOutput.token;
                    configurationsAvail.Add(OnVifHelper.GetMediaInstance().GetAudioOutputConfiguration(token));
                }
                else
                {
                    configurationsAvail.AddRange(OnVifHelper.GetMediaInstance().GetAudioOutputConfigurations);
                }
            }
            else
            {
                configurationsAvail.AddRange(OnVifHelper.GetMediaInstance().GetAudioOutputConfigurations);
            }

            IServiceManager sm = ServiceManager.GetInstance();
            response.Options = new AudioOutputConfigurationOptions();
            response.Options.OutputTokensAvailable = new string[configurationsAvail.Count];
            Int32 minSwValue = Int32.MaxValue;
            Int32 maxSwValue = Int32.MinValue;

            for (int i = 0; i < configurationsAvail.Count; ++i)
            {
                response.Options.OutputTokensAvailable[i] = configurationsAvail[i].token;

                var pd = sm.GetPropertyDescription(configurationsAvail[i].token + ".gain");
                if (pd != null)
                {
                    if (pd.MinValue < minSwValue)
                        minSwValue = pd.MinValue;
                    if (pd.MaxValue > maxSwValue)
                        maxSwValue = pd.MaxValue;
                }
            }

            if (minSwValue != Int32.MaxValue && maxSwValue != Int32.MinValue)
            {
                response.Options.OutputLevelRange = new IntRange();
                response.Options.OutputLevelRange.Min = minSwValue;
                response.Options.OutputLevelRange.Max = maxSwValue;
            }

            response.Options.SendPrimacyOptions = new string[] { "www.onvif.org/ver20/HalfDuplex/Auto" };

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

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.0.30319.18020")]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot("GetAudioOutputConfigurationOptionsResponse", Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class GetAudioOutputConfigurationOptionsResponse : IXmlSerializable
    {
        private Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions optionsField;

        public Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions Options
        {
            get { return this.optionsField; }
            set { this.optionsField = value; }
        }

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
            writer.WriteStartElement(nameof(GetAudioOutputConfigurationOptionsResponse), OnVifService.MEDIANAMESPACE2);
            
            writer.WriteStartElement(nameof(Options), OnVifService.MEDIANAMESPACE2);
            this.optionsField.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
