namespace Ion.Services.Web.OnVif.Media
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Service;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat", false)]
    public partial class GetVideoSourceConfigurationOptions : OnVifBase, IXmlSerializable
    {
        private string configurationTokenField;
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel => OnVifAccess.readmedia;

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            var sm = ServiceManager.GetInstance();
            
            var response = new GetVideoSourceConfigurationOptionsResponse();
            response.Options = new VideoSourceConfigurationOptions();
            response.Options.BoundsRange = new IntRectangleRange();
            var videoSources = new List<string>();

            if (!string.IsNullOrEmpty(this.profileTokenField))
            {
                var config = OnVifHelper.GetMediaInstance().GetProfile(this.profileTokenField);
                
                if (config != null && config.VideoSourceConfiguration != null)
                {
                    videoSources.Add(config.VideoSourceConfiguration.token);
                }
            }
            else if (!string.IsNullOrEmpty(this.configurationTokenField))
            {
                videoSources.Add(this.configurationTokenField);
            }
            else
            {
                foreach (var videoSource in OnVifHelper.GetMediaInstance().GetVideoSourceConfigurations(this.Context.ListenerBindingInfo.BoardId))
                {
                    videoSources.Add(videoSource.token);
                }

            }
            response.Options.VideoSourceTokensAvailable = videoSources.ToArray();

            var configs = OnVifHelper.GetMediaInstance().GetVideoEncoderConfigurations(this.Context.ListenerBindingInfo.BoardId);

            int maxX, maxY;
            maxX = maxY = 0;
            foreach (var item in configs)
            {
                OnVifHelper.GetMediaInstance().UpdateVideoEncoderConfiguration2(item.token);
                maxX = Math.Max(maxX, item.Resolution.Width);
                maxY = Math.Max(maxY, item.Resolution.Height);
            }
            response.Options.BoundsRange.XRange = new IntRange() { Min = 0, Max = maxX };
            response.Options.BoundsRange.YRange = new IntRange() { Min = 0, Max = maxY };
            response.Options.BoundsRange.WidthRange = new IntRange() { Min = 0, Max = maxX };
            response.Options.BoundsRange.HeightRange = new IntRange() { Min = 0, Max = maxY };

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

        public XmlSchema GetSchema() {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader) {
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

        public void WriteXml(XmlWriter writer) {
            throw new NotImplementedException();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    public partial class GetVideoSourceConfigurationOptionsResponse
    {

        private VideoSourceConfigurationOptions optionsField;

        public VideoSourceConfigurationOptions Options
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
