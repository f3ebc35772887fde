#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using Ion.Services.Web.Core;
using Ion.Services.Cloud.Common;
using System.Xml.Serialization;
using Ion.Services.Core.Common;
using System.Xml.Schema;
using System.Xml;
using Ion.Framework.Core;
using Ion.Framework.Service;
using System.Xml.Serialization;
using Ion.Framework;
using Ion.OnVif;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using Ion.Services.Ports.Common;
using Ion.Services.Web;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;

#endregion

namespace Ion.Services.Web.OnVif.Media
{
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat", false)]
    public class GetVideoSources : OnVifBase, IXmlSerializable
    {
        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetVideoSourcesResponse response = new GetVideoSourcesResponse();

            List<VideoSource> list = new List<VideoSource>();
            var videoSourceConfigurationList = OnVifHelper.GetMediaInstance().GetVideoSourceConfigurations(Context.ListenerBindingInfo.BoardId);
           
            foreach (VideoSourceConfiguration videoSourceConfiguration in videoSourceConfigurationList)
            {
                OnVifHelper.GetMediaInstance().UpdateVideoSourceConfiguration2(videoSourceConfiguration.token);

                OnVifHelper.GetMediaInstance().UpdateVideoSource(videoSourceConfiguration.token);
                VideoSource serViceVideoSource = OnVifHelper.GetMediaInstance().GetVideoSource(videoSourceConfiguration.token);
                if ((videoSourceConfiguration != null) && videoSourceConfiguration.IsEnabled)
                {
                    list.Add(serViceVideoSource);
                }
            }

            response.VideoSources = list.ToArray();

            return OnVifService.Serialize(response, OnVifCommands.GetVideoSources);
        }

        public XmlSchema GetSchema()
        {
            throw (new NotImplementedException());
        }

        public void ReadXml(XmlReader reader)
        {
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotImplementedException();
        }
    }

    [GeneratedCode("xsd", "4.0.30319.17929")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver10/media/wsdl", IsNullable = false)]
    public class GetVideoSourcesResponse
    {
        private Ion.Services.Web.OnVif.Common.VideoSource[] videoSourcesField;

        [XmlElement("VideoSources")]
        public Ion.Services.Web.OnVif.Common.VideoSource[] VideoSources
        {
            get
            {
                return this.videoSourcesField;
            }
            set
            {
                this.videoSourcesField = value;
            }
        }
    }

}
