namespace Ion.Services.Web.OnVif.Media2
{
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Soap.Common;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif;
    using Ion.Services.Web.OnVif.Common;
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat", false)]
    public class GetVideoSourceConfigurationOptions : OnVifBase, IXmlSerializable
    {
        /// <remarks/>
        private string configurationTokenField;

        /// <remarks/>
        private string profileTokenField;

        private string m_CacheToken;

        /// <summary>
        /// OnVIF Access required for this operation
        /// </summary>
        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.readmedia;
            }
        }

        /// <summary>
        /// Gets the IONApi request as custom URL request
        /// </summary>
        /// <param name="context">The current http context</param>
        /// <returns>The request as a Uri. Returns null if the method itself should perform the request</returns>
        public override Uri GetIonApiRequest(HttpContext context)
        {
            var request = new UriBuilder(base.GetIonApiRequest(context));

            string sourceToken = null;

            if (!string.IsNullOrEmpty(this.profileTokenField))
            {
                Common.MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);
                if (profile == null)
                {
                    throw new SoapException(
                        "GetVideoSourceConfigurationOptions",
                        SoapErrorCode.Sender,
                        SoapErrorSubCode.InvalidArgVal,
                        SoapErrorSubSubCode.NoConfig,
                        SoapFaultDetail.NoConfig);
                }

                sourceToken = profile.Configurations.VideoSource?.token;
                this.m_CacheToken = string.Format("GetVideoSourceConfigurationOptions:{0}", sourceToken);
            }
            else if (!string.IsNullOrEmpty(this.configurationTokenField))
            {
                VideoSourceConfiguration source = OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(this.configurationTokenField);
                if (source == null)
                {
                    throw new SoapException(
                        "GetVideoSourceConfigurationOptions",
                        SoapErrorCode.Sender,
                        SoapErrorSubCode.InvalidArgVal,
                        SoapErrorSubSubCode.NoConfig,
                        SoapFaultDetail.NoConfig);
                }

                sourceToken = this.configurationTokenField;
                this.m_CacheToken = string.Format("GetVideoSourceConfigurationOptions:{0}", sourceToken);
            }

            return request.Uri;
        }
        /// <summary>
        /// Builds the video source configuration options response
        /// </summary>
        /// <returns></returns>
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            var response = new GetVideoSourceConfigurationOptionsResponse();
            var broker = ServiceManager.GetInstance();

            response.Options = new VideoSourceConfigurationOptions();
            response.Options.BoundsRange = new IntRectangleRange();

            // NOTE: Only support one video source per unit at present.
            // Determine the video standard and selected input format
            string sourceToken = null;
            if (!string.IsNullOrEmpty(this.profileTokenField))
            {
                Common.MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);
                if (profile != null && profile.Configurations.VideoSource != null)
                {
                    sourceToken = profile.Configurations.VideoSource.token;
                    response.Options.VideoSourceTokensAvailable = new string[] { profile.Configurations.VideoSource.token };
                }
            }
            else if (!string.IsNullOrEmpty(this.configurationTokenField))
            {
                sourceToken = this.configurationTokenField;
                response.Options.VideoSourceTokensAvailable = new string[] { this.configurationTokenField };
            }
            else
            {
                response.Options.VideoSourceTokensAvailable = OnVifHelper.GetMediaInstance().GetVideoSourceConfigurations(Context.ListenerBindingInfo.BoardId).Select(x => x.token).ToArray();
                sourceToken = response.Options.VideoSourceTokensAvailable[0];
            }

            // Set up some sensible defaults in case we have failed to get the details we desire
            string nominalStandard = "NTSC";
            int maximumWidth = 0;
            int maximumHeight = 0;

            // Gets the configured video standard
            var standardDescription = broker.GetPropertyDescription(sourceToken + ".standard");
            if (standardDescription != null)
            {
                nominalStandard = Convert.ToString(standardDescription.Value);
            }

            // Gets the Bounds Range
            var digitalInputFormatDescription = broker.GetPropertyDescription(sourceToken + ".digitalinputformat");
            if (digitalInputFormatDescription != null)
            {
                // If its a string value need to convert back to number
                string[] resolution = VideoHelper.GetResolutionFromDigitalInputFormat(Convert.ToString(digitalInputFormatDescription.Value)).Split(
                    new char[] { 'x' } );
                if ( resolution.Length == 1 )
                {
                    // Need to convert
                    uint width=0;
                    uint height=0;
                    VideoHelper.GetNumericResolution(resolution[0], nominalStandard, ref width, ref height);
                    maximumWidth = (int)width;
                    maximumHeight = (int)height;
                }
                else
                {
                    maximumWidth = Convert.ToInt32(resolution[0]);
                    maximumHeight = Convert.ToInt32(resolution[1]);
                }
            }
            else
            {
                VideoHelper.GetAnalogInputFormat(
                    String.Compare(nominalStandard, "NTSC", true) == 0, // ntsc?
                    out maximumWidth,
                    out maximumHeight);
            }

            response.Options.BoundsRange.XRange = new IntRange();
            response.Options.BoundsRange.XRange.Min = 0;
            response.Options.BoundsRange.XRange.Max = 0;
            response.Options.BoundsRange.YRange = new IntRange();
            response.Options.BoundsRange.YRange.Min = 0;
            response.Options.BoundsRange.YRange.Max = 0;
            response.Options.BoundsRange.WidthRange = new IntRange();
            response.Options.BoundsRange.WidthRange.Min = maximumWidth;
            response.Options.BoundsRange.WidthRange.Max = maximumWidth;
            response.Options.BoundsRange.HeightRange = new IntRange();
            response.Options.BoundsRange.HeightRange.Min = maximumHeight;
            response.Options.BoundsRange.HeightRange.Max = maximumHeight;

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

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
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
                        this.configurationTokenField = reader.ReadString();
                    }
                    else if (reader.LocalName == "ProfileToken")
                    {
                        this.profileTokenField = reader.ReadString();
                    }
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
