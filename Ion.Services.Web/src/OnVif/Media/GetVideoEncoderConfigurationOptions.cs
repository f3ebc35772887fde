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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat", false)]
    public partial class GetVideoEncoderConfigurationOptions : OnVifBase, System.Xml.Serialization.IXmlSerializable
    {
        private string configurationTokenField;
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel => OnVifAccess.readmedia;

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            var response = new GetVideoEncoderConfigurationOptionsResponse();
            response.Options = new VideoEncoderConfigurationOptions();
            var sm = ServiceManager.GetInstance();


            var configsFilter = new HashSet<string>();
            var configs = OnVifHelper.GetMediaInstance().GetVideoEncoderConfigurations(this.Context.ListenerBindingInfo.BoardId);

            if (profileTokenField == null && configurationTokenField == null)
            {
                foreach (var item in configs)
                {
                    if (item.Encoding == VideoEncoding.H264 || item.Encoding == VideoEncoding.JPEG) 
                    {
                        configsFilter.Add(item.token);
                    }
                }
            }
            else if (profileTokenField != null)
            {
                var profileConfig = OnVifHelper.GetMediaInstance().GetProfile(profileTokenField);
                configsFilter.Add(profileConfig.VideoEncoderConfiguration.token);
            }
            else if (configurationTokenField != null)
            {
                configsFilter.Add(configurationTokenField);
            }

            foreach (var config in configs)
            {
                if (configsFilter.Contains(config.token))
                {
                    string standard = "NTSC";
                    var deviceId = config.token.Split('.')[0];
                    var standardPropertyDesc = sm.GetPropertyDescription(deviceId + ".standard");
                    if (standardPropertyDesc != null)
                    {
                        standard = Convert.ToString(standardPropertyDesc.Value);
                    }
                    if (config.Encoding == Ion.Services.Web.OnVif.Common.VideoEncoding.H264)
                    {
                        if (response.Options.H264 == null)
                        {
                            response.Options.H264 = new H264Options();
                            response.Options.Extension = response.Options.Extension ?? new VideoEncoderOptionsExtension();
                            response.Options.Extension.H264 = new H264Options2();

                            response.Options.QualityRange = this.GetQualityRange(sm, config);
                            response.Options.Extension.H264.BitrateRange = GetBitRate(sm, config.token);

                            var intervalProperty = sm.GetPropertyDescription(config.token + ".intrainterval");
                            if (intervalProperty != null)
                            {
                                var govRange = new IntRange() { Min = intervalProperty.MinValue, Max = intervalProperty.MaxValue };
                                response.Options.H264.GovLengthRange = govRange;
                                response.Options.Extension.H264.GovLengthRange = govRange;
                            }
                            response.Options.H264.FrameRateRange = GetFrameRateRange(sm, config.token);
                            response.Options.Extension.H264.FrameRateRange = response.Options.H264.FrameRateRange;
                            response.Options.H264.H264ProfilesSupported = new H264Profile[] {
                                                                              H264Profile.Baseline,
                                                                              H264Profile.Main,
                                                                              H264Profile.High
                                                                          };
                            response.Options.Extension.H264.H264ProfilesSupported = response.Options.H264.H264ProfilesSupported;
                            response.Options.H264.ResolutionsAvailable = GetAvailableResolutions(sm, config.token, standard, false);
                            response.Options.Extension.H264.ResolutionsAvailable = response.Options.H264.ResolutionsAvailable;

                            response.Options.H264.EncodingIntervalRange = this.GetEncodingIntervalRange(sm, config.token);
                            response.Options.Extension.H264.EncodingIntervalRange = response.Options.H264.EncodingIntervalRange;
                        }
                        
                    }
                    else if (config.Encoding == Ion.Services.Web.OnVif.Common.VideoEncoding.JPEG)
                    {
                        response.Options.JPEG = new JpegOptions();
                        response.Options.Extension = response.Options.Extension ?? new VideoEncoderOptionsExtension();
                        response.Options.Extension.JPEG = new JpegOptions2();

                        response.Options.QualityRange = response.Options.QualityRange ?? GetQualityRange(sm, config);
                        response.Options.Extension.JPEG.BitrateRange = GetBitRate(sm, config.token);
                        response.Options.JPEG.FrameRateRange = GetFrameRateRange(sm, config.token);
                        response.Options.Extension.JPEG.FrameRateRange = response.Options.JPEG.FrameRateRange;
                        response.Options.JPEG.ResolutionsAvailable = GetAvailableResolutions(sm, config.token, standard, true);
                        response.Options.Extension.JPEG.ResolutionsAvailable = response.Options.JPEG.ResolutionsAvailable;

                        response.Options.JPEG.EncodingIntervalRange = this.GetEncodingIntervalRange(sm, config.token);
                        response.Options.Extension.JPEG.EncodingIntervalRange = response.Options.JPEG.EncodingIntervalRange;
                    }
                }
            }

            return OnVifService.Serialize(response);
        }

        private IntRange GetQualityRange(IServiceManager sm, VideoEncoderConfiguration config)
        {
            var range = new IntRange();
            var quppd = sm.GetPropertyDescription(config.token + ".quality");
            if (quppd != null)
            {
                range.Min = quppd.MinValue;
                range.Max = quppd.MaxValue;
            }
            return range;
        }

        private IntRange GetBitRate(IServiceManager sm, string token)
        {
            IntRange range = null;
            var minbitrate = sm.GetPropertyDescription(token + ".minbitrate");
            var maxbitrate = sm.GetPropertyDescription(token + ".maxbitrate");
            if (minbitrate != null && maxbitrate != null)
            {
                range = new IntRange()
                {
                    Min = Convert.ToInt32(minbitrate.Value),
                    Max = Convert.ToInt32(maxbitrate.Value)
                };
            }
            return range;
        }

        private IntRange GetFrameRateRange(IServiceManager sm, string token)
        {
            IntRange range = null;
            var framerate = sm.GetPropertyDescription(token + ".frameratelist");
            if (framerate != null)
            {
                string[] framerates = framerate.Value.ToString().Split(',');
                range = new IntRange()
                {
                    Min = Convert.ToInt32(framerates[0]),
                    Max = Convert.ToInt32(framerates[framerates.Length - 1])
                };
            }
            return range;
        }

        private VideoResolution[] GetAvailableResolutions(IServiceManager sm, string token, string standard, bool applyOemFilter)
        {
            var resolution = sm.GetPropertyDescription(token + ".resolution");
            if (resolution == null)
            {
                return Array.Empty<VideoResolution>();
            }
            var possibleResolutions = new List<VideoResolution>();
            var possibleValue = resolution.PossibleValues.Split(resolution.PossibleValueSeparator);
            foreach (var pv in possibleValue)
            {
                var workingResolution = pv.Split('x');
                int width = 0;
                int height = 0;

                if (workingResolution.Length == 2)
                {
                    width = Convert.ToInt32(workingResolution[0]);
                    height = Convert.ToInt32(workingResolution[1]);
                }
                else if (workingResolution.Length == 1)
                {
                    uint x = 0;
                    uint y = 0;
                    VideoHelper.GetNumericResolution(workingResolution[0], standard, ref x, ref y);
                    width = (int)x;
                    height = (int)y;
                }

                if (applyOemFilter)
                {
                    if (BoardInfoWrapper.GetOemId() != BoardInfoOemId.VBM)
                    {
                        if (height <= 2040 && width <= 2040)
                        {
                            possibleResolutions.Add(new VideoResolution() { Width = width, Height = height });
                        }
                    }
                    else
                    {
                        possibleResolutions.Add(new VideoResolution() { Width = width, Height = height });
                    }
                }
                else
                {
                    possibleResolutions.Add(new VideoResolution() { Width = width, Height = height });
                }
            }
            return possibleResolutions.ToArray();
        }

        private IntRange GetEncodingIntervalRange(IServiceManager sm, string token)
        {
            IntRange range = null;
            var skiprate = sm.GetPropertyDescription(token + ".skiprate");
            if (skiprate != null)
            {
                range = new IntRange()
                {
                    Min = 0,
                    Max = 1
                };
            }
            return range;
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

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new System.NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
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

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new System.NotImplementedException();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public partial class GetVideoEncoderConfigurationOptionsResponse
    {

        private VideoEncoderConfigurationOptions optionsField;

        public VideoEncoderConfigurationOptions Options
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
