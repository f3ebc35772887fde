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
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true", false)]
    public class GetMetadataConfigurations : OnVifBase, IXmlSerializable {

        private string configurationTokenField;
        private string profileTokenField;

        private string m_Token;

        public override OnVifAccess GetAccessLevel {
            get {
                return OnVifAccess.readmedia;
            }
        }

        public override Uri GetIonApiRequest(HttpContext context) {

            UriBuilder builder = new UriBuilder(base.GetIonApiRequest(context));

            if (!String.IsNullOrEmpty(this.profileTokenField)) {
                if (OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField) == null) {
                    throw new SoapException("GetMetadataConfigurations", SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.NoConfig);
                }
            } else if (!String.IsNullOrEmpty(this.configurationTokenField)) {
                if (OnVifHelper.GetAnalyticInstance().GetMetadataConfiguration(this.configurationTokenField) == null) {
                    throw new SoapException("GetMetadataConfigurations", SoapErrorCode.Sender, SoapErrorSubCode.Unknown, SoapErrorSubSubCode.BadConfiguration, SoapFaultDetail.NoConfig);
                }
                m_Token = this.configurationTokenField;
            }

            return builder.Uri;
        }

        public override String SerializeFromGetRequest(HttpRequestArgs args) {
            GetMetadataConfigurationsResponse response = new GetMetadataConfigurationsResponse();
            response.Configurations = null;
            OnVifHelper.GetAnalyticInstance().UpdateMetadataConfiguration2(null);

            if (m_Token == null) {
                List<MetadataConfiguration> list = OnVifHelper.GetAnalyticInstance().GetMetadataConfigurations;

                if (list.Count > 0) {
                    response.Configurations = new MetadataConfiguration[list.Count];
                    for (int i = 0; i < list.Count; i++) {
                        response.Configurations[i] = list[i];
                    }
                }

            }
            else {
                MetadataConfiguration toReturn = OnVifHelper.GetAnalyticInstance().GetMetadataConfiguration(m_Token);

                if (toReturn != null) {
                    response.Configurations = new MetadataConfiguration[1];
                    response.Configurations[0] = toReturn;
                }
            }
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
