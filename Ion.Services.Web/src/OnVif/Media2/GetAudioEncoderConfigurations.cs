namespace Ion.Services.Web.OnVif.Media2 {
    using Ion.Services.Web.Core;
    using Ion.Framework;
    using Ion.Soap.Common;
    using Ion.Services.Web.OnVif.Common;
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Schema;

    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [Serializable()]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [DesignerCategoryAttribute("code")]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat", false)]
    public class GetAudioEncoderConfigurations : OnVifBase, IXmlSerializable {

        private string configurationTokenField;
        private string profileTokenField;

        public override OnVifAccess GetAccessLevel {
            get {
                return OnVifAccess.readmedia;
            }
        }

        public override Uri GetIonApiRequest(HttpContext context) {
            if (!String.IsNullOrEmpty(this.configurationTokenField)) {
                if (OnVifHelper.GetMediaInstance().GetAudioEncoder2Configuration(this.configurationTokenField) == null) {
                    throw new SoapException("GetAudioEncoderConfigurations", SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.NoConfig);
                }
            }
            else if (!String.IsNullOrEmpty(this.profileTokenField)) {
                if (OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField) == null) {
                    throw new SoapException("GetAudioEncoderConfigurations", SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.NoConfig);
                }
            }
            UriBuilder builder = new UriBuilder(base.GetIonApiRequest(context));
            return builder.Uri;
        }

        public override String SerializeFromGetRequest(HttpRequestArgs args) {
            GetAudioEncoderConfigurationsResponse response = new GetAudioEncoderConfigurationsResponse();
            List<AudioEncoder2Configuration> list = new List<AudioEncoder2Configuration>();
            if (!String.IsNullOrEmpty(this.configurationTokenField)) {
                OnVifHelper.GetMediaInstance().UpdateAudioEncoder2Configuration(configurationTokenField);
                list.Add(OnVifHelper.GetMediaInstance().GetAudioEncoder2Configuration(this.configurationTokenField));
            } else if (!String.IsNullOrEmpty(this.profileTokenField)) {
                Media2.Common.MediaProfile profile = OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField);
                if (profile != null && profile.Configurations != null && profile.Configurations.AudioSource != null) {
                    String audioToken = profile.Configurations.AudioSource.token + ".codec";
                    OnVifHelper.GetMediaInstance().UpdateAudioEncoder2Configuration(audioToken);
                    list.Add(OnVifHelper.GetMediaInstance().GetAudioEncoder2Configuration(audioToken));
                }
                else {
                    OnVifHelper.GetMediaInstance().UpdateAudioEncoder2Configuration(null);
                    list.AddRange(OnVifHelper.GetMediaInstance().GetAudioEncoder2Configurations);
                }
            } else {
                OnVifHelper.GetMediaInstance().UpdateAudioEncoder2Configuration(null);
                list.AddRange(OnVifHelper.GetMediaInstance().GetAudioEncoder2Configurations);
            }
            response.Configurations = list.ToArray();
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
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader) {
            while (reader.Read()) {
                if (reader.NodeType == XmlNodeType.Element) {
                    if (reader.LocalName == "ConfigurationToken") {
                        this.ConfigurationToken = reader.ReadString();
                    } else if (reader.LocalName == "ProfileToken") {
                        this.ProfileToken = reader.ReadString();
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer) {
            throw new NotImplementedException();
        }
    }
}
