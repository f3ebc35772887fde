using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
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
    public class GetAudioEncoderConfigurationOptions : OnVifBase, IXmlSerializable
    {

        private string configurationTokenField;

        private string profileTokenField;

        public override OnVifAccess GetAccessLevel { get { return OnVifAccess.readmedia; } }

        /// <remarks/>
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetAudioEncoderConfigurationOptionsResponse response = new GetAudioEncoderConfigurationOptionsResponse();
            AudioEncoder2Configuration encoder = null;

            if (this.profileTokenField != null)
            {
                MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);
                if (profile != null)
                {
                    if (profile.Configurations.AudioEncoder != null)
                    {
                        encoder = profile.Configurations.AudioEncoder;
                    }
                }
                else
                {
                    throw new SoapException("GetAudioEncoderConfigurationOptions", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoProfile,
                                            SoapFaultDetail.NoProfile);
                }
            }

            if (this.profileTokenField == null && this.configurationTokenField != null)
            {
                encoder = OnVifHelper.GetMediaInstance().GetAudioEncoder2Configuration(this.configurationTokenField);
                if (encoder == null)
                {
                    throw new SoapException("GetAudioEncoderConfigurationOptions", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }

            IServiceManager sm = ServiceManager.GetInstance();
            List<AudioEncoder2ConfigurationOptions> list = new List<AudioEncoder2ConfigurationOptions>();
            if (encoder != null)
            {
                list.AddRange(GetConfigurationOptions(encoder.token));
            }
            else
            {
                sm.GetPropertyInstanceNames("audioinput_", true).ForEach(x => list.AddRange(GetConfigurationOptions(x + ".codec")));
            }

            response.Options = list.ToArray();

            return OnVifService.Serialize(response);
        }

        private List<AudioEncoder2ConfigurationOptions> GetConfigurationOptions(string token)
        {
            IServiceManager sm = ServiceManager.GetInstance();
            List<AudioEncoder2ConfigurationOptions> list = new List<AudioEncoder2ConfigurationOptions>();

            string[] tokenSplit = token.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            PropertyDescription pd = sm.GetPropertyDescription(token + ".enabled");
            if (pd != null && Convert.ToBoolean(pd.Value))
            {
                pd = sm.GetPropertyDescription(tokenSplit[0] + ".codecs");
                IEnumerable<string> codecs = Enumerable.Empty<string>();
                if (pd != null)
                {
                    codecs = Convert.ToString(pd.Value).Split(new char[] { ',' }).Intersect(new[] { "AAC", "G711" });
                }

                foreach (string codec in codecs)
                {
                    AudioEncoder2ConfigurationOptions option = new AudioEncoder2ConfigurationOptions();
                    if (codec.Equals("G711"))
                    {
                        option.Encoding = "PCMU";
                        option.SampleRateList = new[] { 8 };
                        option.BitrateList = new[] { 64 };
                    }
                    else if (codec.Equals("AAC"))
                    {
                        option.Encoding = "MP4A-LATM";

                        pd = sm.GetPropertyDescription(tokenSplit[0] + ".allsamplings");
                        if (pd != null)
                        {
                            option.SampleRateList = Convert.ToString(pd.Value).Split(new char[] { ',' }).Select(int.Parse).ToArray();
                            for (int i = 0; i < option.SampleRateList.Length; i++)
                            {
                                option.SampleRateList[i] = option.SampleRateList[i] / 1000;
                            }
                        }

                        pd = sm.GetPropertyDescription(token + ".bitrate");
                        if (pd != null)
                        {
                            int minbitrate = Convert.ToInt32(pd.MinValue) / 1000;
                            int maxbitrate = Convert.ToInt32(pd.MaxValue) / 1000;
                            List<int> bitrateList = new List<int>() { 16, 32, 64, 96, 128, 192, 256 };
                            int count = bitrateList.Count;
                            if (!bitrateList.Contains(minbitrate))
                            {
                                count++;
                            }
                            if (!bitrateList.Contains(maxbitrate))
                            {
                                count++;
                            }

                            int[] bitrates = new int[count];

                            int index = 0;
                            if (!bitrateList.Contains(minbitrate))
                            {
                                bitrates[index] = minbitrate;
                                index++;
                            }

                            for (int i = 0; i < bitrateList.Count; i++)
                            {
                                if (bitrateList[i] >= minbitrate && bitrateList[i] <= maxbitrate)
                                {
                                    bitrates[index] = bitrateList[i];
                                    index++;
                                }
                            }

                            if (!bitrateList.Contains(maxbitrate))
                            {
                                bitrates[index] = maxbitrate;
                                index++;
                            }

                            Array.Resize(ref bitrates, index);
                            option.BitrateList = bitrates;
                        }
                    }

                    list.Add(option);
                }
            }

            return list;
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
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class GetAudioEncoderConfigurationOptionsResponse
    {
        private AudioEncoder2ConfigurationOptions[] optionsField;

        /// <remarks/>
        [XmlElement("Options")]
        public AudioEncoder2ConfigurationOptions[] Options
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
