using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Ion.Framework.Core;
using Ion.Services.Web.Core;
using Ion.Soap.Common;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;

namespace Ion.Services.Web.OnVif.Media2 {
    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.18020")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class RemoveConfiguration : OnVifBase, IXmlSerializable {
        private string profileTokenField;

        private ConfigurationRef[] configurationField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        MediaProfile mediaProfile;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        string videoSourceToken;

        public override OnVifAccess GetAccessLevel {
            get {
                return OnVifAccess.actuate;
            }
        }

        public override string TranslateRequest() {
            StringBuilder sb = new StringBuilder();

            m_MustSave = true;
            mediaProfile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);

            if (mediaProfile == null) {
                throw new Ion.Soap.Common.SoapException("RemoveConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoProfile, SoapFaultDetail.NoProfile);
            }
            else {
                if (mediaProfile.Configurations == null) {
                    mediaProfile.Configurations = new ConfigurationSet();
                }

                OnVifHelper.GetMediaInstance().UpdateMediaProfilesFromMediaAssociation();

                foreach (ConfigurationRef config in this.configurationField) {
                    if (config.Type == "All") {
                        if (mediaProfile.Configurations.VideoSource != null) {
                            videoSourceToken = mediaProfile.Configurations.VideoSource.token;
                            mediaProfile.Configurations.VideoSource.UseCount -= 1;
                        }

                        if (mediaProfile.Configurations.VideoEncoder != null) {
                            mediaProfile.Configurations.VideoEncoder.UseCount -= 1;
                        }

                        if (mediaProfile.Configurations.AudioSource != null) {
                            mediaProfile.Configurations.AudioSource.UseCount -= 1;
                        }

                        if (mediaProfile.Configurations.AudioEncoder != null) {
                            mediaProfile.Configurations.AudioEncoder.UseCount -= 1;
                        }

                        if (mediaProfile.Configurations.AudioDecoder != null) {
                            mediaProfile.Configurations.AudioDecoder.UseCount -= 1;
                        }

                        if (mediaProfile.Configurations.AudioOutput != null) {
                            mediaProfile.Configurations.AudioOutput.UseCount -= 1;
                        }

                        if (mediaProfile.Configurations.PTZ != null) {
                            mediaProfile.Configurations.PTZ.UseCount -= 1;
                        }

                        if (mediaProfile.Configurations.Analytics != null) {
                            mediaProfile.Configurations.Analytics.UseCount -= 1;
                        }

                        if (mediaProfile.Configurations.Metadata != null) {
                            mediaProfile.Configurations.Metadata.UseCount -= 1;
                        }

                        mediaProfile.Configurations.VideoSource = null;
                        mediaProfile.Configurations.VideoEncoder = null;
                        mediaProfile.Configurations.AudioSource = null;
                        mediaProfile.Configurations.AudioEncoder = null;
                        mediaProfile.Configurations.AudioOutput = null;
                        mediaProfile.Configurations.AudioDecoder = null;
                        mediaProfile.Configurations.PTZ = null;
                        mediaProfile.Configurations.Analytics = null;
                        mediaProfile.Configurations.Metadata = null;
                    }
                    else if (config.Type == "VideoSource") {
                        if (mediaProfile.Configurations.VideoSource != null) {
                            videoSourceToken = mediaProfile.Configurations.VideoSource.token;
                            mediaProfile.Configurations.VideoSource.UseCount -= 1;
                        }

                        mediaProfile.Configurations.VideoSource = null;
                    }
                    else if (config.Type == "VideoEncoder") {
                        if (mediaProfile.Configurations.VideoEncoder != null) {
                            mediaProfile.Configurations.VideoEncoder.UseCount -= 1;
                        }

                        mediaProfile.Configurations.VideoEncoder = null;
                    }
                    else if (config.Type == "AudioSource") {
                        if (mediaProfile.Configurations.AudioSource != null) {
                            mediaProfile.Configurations.AudioSource.UseCount -= 1;
                        }

                        mediaProfile.Configurations.AudioSource = null;
                    }
                    else if (config.Type == "AudioEncoder") {
                        if (mediaProfile.Configurations.AudioEncoder != null) {
                            mediaProfile.Configurations.AudioEncoder.UseCount -= 1;
                        }

                        mediaProfile.Configurations.AudioEncoder = null;
                    }
                    else if (config.Type == "AudioOutput") {
                        if (mediaProfile.Configurations.AudioOutput != null) {
                            mediaProfile.Configurations.AudioOutput.UseCount -= 1;
                        }

                        mediaProfile.Configurations.AudioOutput = null;
                    }
                    else if (config.Type == "AudioDecoder") {
                        if (mediaProfile.Configurations.AudioDecoder != null) {
                            mediaProfile.Configurations.AudioDecoder.UseCount -= 1;
                        }

                        mediaProfile.Configurations.AudioDecoder = null;
                    }
                    else if (config.Type == "PTZ") {
                        if (mediaProfile.Configurations.PTZ != null) {
                            mediaProfile.Configurations.PTZ.UseCount -= 1;
                        }

                        mediaProfile.Configurations.PTZ = null;
                    }
                    else if (config.Type == "Analytics") {
                        if (mediaProfile.Configurations.Analytics != null) {
                            mediaProfile.Configurations.Analytics.UseCount -= 1;
                        }

                        mediaProfile.Configurations.Analytics = null;
                    }
                    else if (config.Type == "Metadata") {
                        if (mediaProfile.Configurations.Metadata != null) {
                            mediaProfile.Configurations.Metadata.UseCount -= 1;
                        }

                        mediaProfile.Configurations.Metadata = null;
                    }
                }

                OnVifHelper.GetMediaInstance().UpdateMediaProfileConfiguration(mediaProfile);

                if (mediaProfile.@fixed == true &&
                    mediaProfile.Configurations.VideoSource != null &&
                    mediaProfile.Configurations.VideoEncoder != null) {
                    OnVifHelper.GetMediaInstance().SyncMediaProfileAudio(mediaProfile);

                    string mediaAssociation = OnVifHelper.GetMediaInstance().GetMediaAssociationFromMediaProfileConfiguration(mediaProfile);
                    sb.Append(mediaProfile.Configurations.VideoSource.token + ".mediaassociation" + "=" + mediaAssociation + Environment.NewLine);
                }
            }

            return GenerateSetParamsPayload(sb.ToString());
        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args) {
            if (OnVifHelper.GetInstance().ValidateRequestArgs(args) == false) {
                throw new Ion.Soap.Common.SoapException("RemoveConfiguration", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.ConfigModify, SoapFaultDetail.ConfigModify);
            }
            else {
                RemoveConfigurationResponse response = new RemoveConfigurationResponse();

                // 상태 변경 이벤트 전송
                OnVifHelper.GetMediaInstance().SendMediaProfileChangedEvent(this.mediaProfile.token);

                OnVifHelper.GetMediaInstance().UpdateMediaProfilesFromMediaAssociation();
                OnVifHelper.GetMediaInstance().SyncProfiles();

                return SerializeXmlResponse(response, 8192);
            }
        }

        public string ProfileToken {
            get {
                return this.profileTokenField;
            }
            set {
                this.profileTokenField = value;
            }
        }

        [XmlElement("Configuration")]
        public ConfigurationRef[] Configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            List<ConfigurationRef> configs = new List<ConfigurationRef>();

            while (reader.Read()) {
                if (reader.NodeType == XmlNodeType.Element) {
                    if (reader.LocalName == "ProfileToken") {
                        this.profileTokenField = reader.ReadString();
                    }
                    else if (reader.LocalName == "Configuration") {
                        ConfigurationRef config = new ConfigurationRef();
                        config.ReadXml(reader);
                        configs.Add(config);
                    }
                }
            }

            this.configurationField = configs.ToArray();
        }

        public void WriteXml(XmlWriter writer) {
            throw new NotSupportedException();
        }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.18020")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class DeleteProfile : OnVifBase, IXmlSerializable {
        private string tokenField;

        public override OnVifAccess GetAccessLevel {
            get {
                return OnVifAccess.actuate;
            }
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args) {
            DeleteProfileResponse response = new DeleteProfileResponse();

            OnVifHelper.GetMediaInstance().DeleteMediaProfile(this.tokenField);

            OnVifHelper.GetInstance().ResetCachedOnVifResponse(null);

            // 상태 변경 이벤트 전송
            OnVifHelper.GetMediaInstance().SendMediaProfileChangedEvent(this.tokenField);

            return SerializeXmlResponse(response, 1024);
        }

        public string Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            while (reader.Read()) {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Token") {
                    this.tokenField = reader.ReadString();
                }
            }
        }

        public void WriteXml(XmlWriter writer) {
            throw new NotSupportedException();
        }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.0.30319.18020")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRoot(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat", false)]
    public class GetVideoEncoderConfigurations : OnVifBase, IXmlSerializable {
        private string configurationTokenField;

        private string profileTokenField;

        public override OnVifAccess GetAccessLevel {
            get {
                return OnVifAccess.readmedia;
            }
        }

        public override Uri GetIonApiRequest(HttpContext context) {
            if (!string.IsNullOrEmpty(this.configurationTokenField)) {
                if (OnVifHelper.GetMediaInstance().GetVideoEncoder2Configuration(this.configurationTokenField) == null) {
                    throw new Ion.Soap.Common.SoapException("GetVideoEncoderConfigurations", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }
            else if (!string.IsNullOrEmpty(this.profileTokenField)) {
                if (OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField) == null) {
                    throw new Ion.Soap.Common.SoapException("GetVideoEncoderConfigurations", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);
                }
            }

            UriBuilder uriBuilder = new UriBuilder(base.GetIonApiRequest(context));
            return uriBuilder.Uri;
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args) {
            GetVideoEncoderConfigurationsResponse response = new GetVideoEncoderConfigurationsResponse();
            List<VideoEncoder2Configuration> configs = new List<VideoEncoder2Configuration>();

            // 비디오 인코더 속성값/해상도가 변경될 시 최신 정보의 업데이트를 위해.. 에러 발생시에도 예외로 처리 가능하도록.. 무조건 수행...
            if (!string.IsNullOrEmpty(this.configurationTokenField)) {
                // ConfigurationToken 비디오 인코더 속성값/해상도 변경 사항.. 갱신...
                OnVifHelper.GetMediaInstance().UpdateVideoEncoder2Configuration(this.configurationTokenField);
                configs.Add(OnVifHelper.GetMediaInstance().GetVideoEncoder2Configuration(this.configurationTokenField));
            }
            else if (!string.IsNullOrEmpty(this.profileTokenField)) {
                MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);
                if ((profile != null) && (profile.Configurations != null) && (profile.Configurations.VideoSource != null)) {
                    ServiceManager.GetInstance().GetPropertySubComponentNames(profile.Configurations.VideoSource.token, "h26,mjpeg", true).ForEach(x => {
                        string token = profile.Configurations.VideoSource.token + "." + x;
                        OnVifHelper.GetMediaInstance().UpdateVideoEncoder2Configuration(token);

                        VideoEncoder2Configuration cfg = OnVifHelper.GetMediaInstance().GetVideoEncoder2Configuration(token);
                        if (cfg != null) {
                            configs.Add(cfg);
                        }
                    });
                }
                else {
                    // 비디오 인코더 속성값/해상도 변경 사항.. 갱신...
                    OnVifHelper.GetMediaInstance().UpdateVideoEncoder2Configuration(null);

                    configs.AddRange(OnVifHelper.GetMediaInstance().GetVideoEncoder2Configurations(this.Context.ListenerBindingInfo.BoardId));
                }
            }
            else {
                // 비디오 인코더 속성값/해상도 변경 사항.. 갱신...
                OnVifHelper.GetMediaInstance().UpdateVideoEncoder2Configuration(null);

                configs.AddRange(OnVifHelper.GetMediaInstance().GetVideoEncoder2Configurations(this.Context.ListenerBindingInfo.BoardId));
            }

            response.Configurations = configs.ToArray();

            return OnVifService.Serialize(response);
        }

        public string ConfigurationToken {
            get {
                return this.configurationTokenField;
            }
            set {
                this.configurationTokenField = value;
            }
        }

        public string ProfileToken {
            get {
                return this.profileTokenField;
            }
            set {
                this.profileTokenField = value;
            }
        }

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            while (reader.Read()) {
                if (reader.NodeType == XmlNodeType.Element) {
                    if (reader.LocalName == "ConfigurationToken") {
                        this.configurationTokenField = reader.ReadString();
                    }
                    else if (reader.LocalName == "ProfileToken") {
                        this.profileTokenField = reader.ReadString();
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer) {
            throw new NotSupportedException();
        }
    }
}
