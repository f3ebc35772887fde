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
using Ion.Framework.Helpers;
using Ion.Framework.Service;

namespace Ion.Services.Web.OnVif.Media2
{
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat")]
    public class GetVideoEncoderConfigurationOptions : OnVifBase, IXmlSerializable
    {
        private string configurationTokenField;

        private string profileTokenField;

        /// <remarks/>
        public override OnVifAccess GetAccessLevel { get { return OnVifAccess.readmedia; } }

        /// <remarks/>
        public override Uri GetIonApiRequest(HttpContext context)
        {
            UriBuilder uri = new UriBuilder(base.GetIonApiRequest(context));
            return uri.Uri;
        }

        /// <remarks/>
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetVideoEncoderConfigurationOptionsResponse response = new GetVideoEncoderConfigurationOptionsResponse();
            string encoderToken = null;
            List<string> encoderList = null;
            string standard = "NTSC";
            List<VideoEncoder2ConfigurationOptions> list = new List<VideoEncoder2ConfigurationOptions>();
            IServiceManager sm = ServiceManager.GetInstance();

            // Retrieve source and encoder names
            string sourceToken = null;
            if (this.configurationTokenField != null)
            {
                string[] tokenSplit = this.configurationTokenField.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                sourceToken = tokenSplit[0];
                encoderToken = tokenSplit[1];
            }
            else if (this.profileTokenField != null)
            {
                MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(profileTokenField);
                if (profile != null && profile.Configurations.VideoEncoder != null)
                {
                    string[] tokenSplit = profile.Configurations.VideoEncoder.token.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                    sourceToken = tokenSplit[0];
                    encoderToken = tokenSplit[1];
                }
            }

            if (!String.IsNullOrEmpty(sourceToken))
            {
                encoderList = new List<string> { sourceToken };
            }
            else
            {
                encoderList = OnVifHelper.GetMediaInstance().GetVideoSourceConfigurations(Context.ListenerBindingInfo.BoardId).Select(x => x.token).ToList();
            }

            // Retrieve encoders properties
            PropertyDescription pd = null;
            encoderList.ForEach(src =>
            {
                if (String.IsNullOrEmpty(encoderToken))
                {
                    encoderList = sm.GetPropertySubComponentNames(src, "h26,mjpeg", true);
                }
                else
                {
                    encoderList = new List<string> { encoderToken };
                }

                encoderList.ForEach(enc =>
                {
                    pd = sm.GetPropertyDescription(src + "." + enc + ".enabled");
                    if (pd != null && !Convert.ToBoolean(pd.Value))
                    {
                        return;
                    }

                    pd = sm.GetPropertyDescription(src + ".standard");
                    if (pd != null)
                    {
                        standard = Convert.ToString(pd.Value);
                    }

                    VideoEncoder2ConfigurationOptions option = new VideoEncoder2ConfigurationOptions();
                    if (enc.StartsWith("h26"))
                    {
                        if (enc.StartsWith("h264"))
                        {
                            option.Encoding = "H264";
                            option.ProfilesSupported = new[] { "baseline", "main", "high" };
                        }
                        else if (enc.StartsWith("h265"))
                        {
                            option.Encoding = "H265";
                        }

                        pd = sm.GetPropertyDescription(src + "." + enc + ".intrainterval");
                        if (pd != null)
                        {
                            option.GovLengthRange = new int[2];
                            option.GovLengthRange[0] = pd.MinValue;
                            option.GovLengthRange[1] = pd.MaxValue;
                        }
                    }
                    else
                    {
                        // MJPEG
                        option.Encoding = "JPEG";
                    }

                    pd = sm.GetPropertyDescription(src + "." + enc + ".quality");
                    option.QualityRange = new FloatRange();
                    if (pd != null)
                    {
                        option.QualityRange.Min = pd.MinValue;
                        option.QualityRange.Max = pd.MaxValue;
                    }
                    else
                    {
                        option.QualityRange.Min = 0;
                        option.QualityRange.Max = 100;
                    }

                    pd = sm.GetPropertyDescription(src + "." + enc + ".minbitrate");
                    if (pd != null)
                    {
                        option.BitrateRange = new IntRange();
                        option.BitrateRange.Min = Convert.ToInt32(pd.Value);
                    }
                    pd = sm.GetPropertyDescription(src + "." + enc + ".maxbitrate");
                    if (pd != null)
                    {
                        if (option.BitrateRange == null)
                        {
                            option.BitrateRange = new IntRange();
                        }
                        option.BitrateRange.Max = Convert.ToInt32(pd.Value);
                    }

                    pd = sm.GetPropertyDescription(src + "." + enc + ".frameratelist");
                    if (pd != null)
                    {
                        string[] framerates = Convert.ToString(pd.Value).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        List<float> tempFramerates = new List<float>();
                        for (int i = 0; i < framerates.Length; i++)
                        {
                            tempFramerates.Add(Convert.ToSingle(framerates[i]));
                        }

                        tempFramerates.Sort((a, b) => b.CompareTo(a));

                        option.FrameRatesSupported = tempFramerates.ToArray();
                    }

                    pd = sm.GetPropertyDescription(src + "." + enc + ".resolution");
                    if (pd != null)
                    {
                        string[] resolutions = pd.PossibleValues.Split(pd.PossibleValueSeparator);
                        List<VideoResolution2> listRes = new List<VideoResolution2>();
                        for (int i = 0; i < resolutions.Length; i++)
                        {
                            string[] s_res = resolutions[i].Split(new char[] { 'x' });
                            uint width = 0;
                            uint height = 0;
                            if (s_res.Length == 1)
                            {
                                VideoHelper.GetNumericResolution(s_res[0], standard, ref width, ref height);
                            }
                            else
                            {
                                width = Convert.ToUInt32(s_res[0]);
                                height = Convert.ToUInt32(s_res[1]);
                            }

                            if (option.Encoding != "JPEG" || BoardInfoWrapper.GetOemId() == BoardInfoOemId.RVIP ||
                                (height <= 2040 && width <= 2040))
                            {
                                listRes.Add(new VideoResolution2
                                {
                                    Height = Convert.ToInt32(height),
                                    Width = Convert.ToInt32(width)
                                });
                            }
                        }

                        option.ResolutionsAvailable = listRes.ToArray();
                    }

                    list.Add(option);
                });
            });

            response.Options = list.ToArray();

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
                    if (reader.LocalName == "ConfigurationToken")
                    {
                        this.configurationTokenField = reader.ReadString();
                    }
                    else if (reader.LocalName == "ProfileToken")
                    {
                        this.profileTokenField = reader.ReadString();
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
    public class GetVideoEncoderConfigurationOptionsResponse
    {
        private VideoEncoder2ConfigurationOptions[] optionsField;

        /// <remarks/>
        [XmlElement("Options")]
        public VideoEncoder2ConfigurationOptions[] Options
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
