namespace Ion.Services.Web.OnVif.Media2
{
    using Ion.Framework;
    using StreamingCapabilities = Ion.Services.Web.OnVif.Media2.Common.StreamingCapabilities;
    using ProfileCapabilities1 = Ion.Services.Web.OnVif.Media2.Common.ProfileCapabilities1;
    using Ion.Framework.Core;
    using Ion.OnVif.Client;
    using Ion.Services.Core.Common;
    using Ion.Services.Media.Common;
    using Ion.Services.Web.Core;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Media2.Common;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver20/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl", IsNullable=false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true")]
    public class GetServiceCapabilities :
      OnVifBase,
      IXmlSerializable
    {
        public override OnVifAccess GetAccessLevel => OnVifAccess.readsystem;

        #region GET handling

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            // capabilities
            GetServiceCapabilitiesResponse data = new GetServiceCapabilitiesResponse();

            data.Capabilities = new Capabilities2();
            data.Capabilities.ProfileCapabilities = new ProfileCapabilities1();

            // maximum number of profiles
            data.Capabilities.ProfileCapabilities.MaximumNumberOfProfiles = OnVifHelper.GetMediaInstance().MaximumNumberOfProfiles;
            data.Capabilities.ProfileCapabilities.MaximumNumberOfProfilesSpecified = true;

            List<string> lsConfig = new List<string>();

            // if any video input is configured, then "Video Source", "Video Encoder" and "Metadata" configuration are supported
            IServiceManager sm = ServiceManager.GetInstance();
            var video = sm.GetPropertyDescription("videoinputmanager.count");
            if (video != null && Convert.ToInt32(video.Value) > 0)
            {
                lsConfig.Add("VideoSource");
                lsConfig.Add("VideoEncoder");
                lsConfig.Add("Metadata");
            }

            // if any audio input is configured, then "Audio Source" and "Audio Encoder" configuration are supported
            var audioInput = sm.GetPropertyDescription("audioinputmanager.count");
            if (audioInput != null && Convert.ToInt32(audioInput.Value) > 0)
            {
                lsConfig.Add("AudioSource");
                lsConfig.Add("AudioEncoder");
            }

            // if any audio output is configured, then "Audio Output" and "Audio Decoder" configuration are supported
            var audioOutput = sm.GetPropertyDescription("audiooutputmanager.count");
            if (audioOutput != null && Convert.ToInt32(audioOutput.Value) > 0)
            {
                lsConfig.Add("AudioOutput");
                lsConfig.Add("AudioDecoder");
            }

            // if any ptz is configured, then "PTZ" configuration is supported.
            IService pm = Ion.Framework.Core.ServiceManager.GetInstance().GetService("PtzManager");
            var ptz = sm.GetPropertyDescription("ptz.count");
            if (ptz != null && Convert.ToInt32(ptz.Value) > 0 && pm != null)
            {
                lsConfig.Add("PTZ");
            }

            // if analytics is supported, then "Analytics" configuration is supported
            Ion.Services.Analytics.Common.IAnalyticManager analyticManager = Ion.Framework.Core.ServiceManager.GetInstance().GetService("AnalyticManagerService") as Ion.Services.Analytics.Common.IAnalyticManager;
            if (analyticManager != null)
            {
                lsConfig.Add("Analytics");
            }

            // supported configurations
            data.Capabilities.ProfileCapabilities.ConfigurationsSupported = lsConfig.ToArray();

            // do not support rotation.
            data.Capabilities.Rotation = false;
            data.Capabilities.RotationSpecified = true;

            // support snapshot. GetSnapshotURI
            data.Capabilities.SnapshotUri = true;
            data.Capabilities.SnapshotUriSpecified = true;

            // do not support Video Source Mode.
            data.Capabilities.VideoSourceMode = false;
            data.Capabilities.VideoSourceModeSpecified = true;

            // streaming capabilities
            data.Capabilities.StreamingCapabilities = new StreamingCapabilities();

            // support RTSP streaming
            data.Capabilities.StreamingCapabilities.RTSPStreaming = true;
            data.Capabilities.StreamingCapabilities.RTSPStreamingSpecified = true;

            bool supportsMulticast = true;
            var disableMulticast = sm.GetPropertyDescription("system.disablemulticaststreaming");
            if (disableMulticast != null)
            {
                supportsMulticast = !(Convert.ToBoolean(disableMulticast.Value));
            }
            else // disableMulticast is null. configuration of the multicast port is checked
            {
                var multicastPort = sm.GetPropertyDescription("system.multicaststartport");
                if (multicastPort != null && Convert.ToInt32(multicastPort.Value) >= 65535)
                {
                    supportsMulticast = false;
                }
            }

            data.Capabilities.StreamingCapabilities.RTPMulticast = supportsMulticast;
            data.Capabilities.StreamingCapabilities.RTPMulticastSpecified = true;

            // suport RTP Over TCP
            data.Capabilities.StreamingCapabilities.RTP_RTSP_TCP = true;
            data.Capabilities.StreamingCapabilities.RTP_RTSP_TCPSpecified = true;

            // does not support non-aggregated RTSP control
            data.Capabilities.StreamingCapabilities.NonAggregateControl = false;
            data.Capabilities.StreamingCapabilities.NonAggregateControlSpecified = true;

            // does not support auto-start  multicast streaming.
            data.Capabilities.StreamingCapabilities.AutoStartMulticast = false;
            data.Capabilities.StreamingCapabilities.AutoStartMulticastSpecified = false;

            // OSD
            data.Capabilities.OSD = true;
            data.Capabilities.OSDSpecified = true;

            // privacy mask
            data.Capabilities.Mask = false;
            data.Capabilities.MaskSpecified = true;

            // source mask
            data.Capabilities.SourceMask = false;
            data.Capabilities.SourceMaskSpecified = true;

            // temporary OSD text
            data.Capabilities.TemporaryOSDText = false;
            data.Capabilities.TemporaryOSDTextSpecified = true;

            return OnVifService.Serialize(data, OnVifCommands.GetServiceCapabilitiesMedia2);
        }

        #endregion

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // nothing to do.
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // the method is to serialize XML response in case of HTTP GET method.
            throw new NotImplementedException();
        }

        #endregion
    }
}
