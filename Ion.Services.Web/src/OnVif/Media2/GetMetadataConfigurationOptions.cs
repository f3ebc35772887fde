using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media2.Common;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Ion.Soap.Common;
using Ion.Framework;

namespace Ion.Services.Web.OnVif.Media2
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&format=noformat&internal=true")]
    public class GetMetadataConfigurationOptions : OnVifBase, IXmlSerializable
    {
        private string configurationTokenField;

        private string profileTokenField;

        private string m_Token;

        /// <remarks/>
        public override OnVifAccess GetAccessLevel { get { return OnVifAccess.readmedia; } }

        /// <remarks/>
        public override Uri GetIonApiRequest(HttpContext context)
        {
            UriBuilder uri = new UriBuilder(base.GetIonApiRequest(context));

            // Check tokens' validity
            if (!String.IsNullOrEmpty(this.profileTokenField))
            {
                if (OnVifHelper.GetMediaInstance().GetMediaProfile(this.profileTokenField) == null)
                {
                    // Unknown profile token.
                    throw new SoapException("GetMetadataConfigurationOptions", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig,
                                            SoapFaultDetail.NoConfig);
                }
            }
            else if (!String.IsNullOrEmpty(this.configurationTokenField))
            {
                if (OnVifHelper.GetAnalyticInstance().GetMetadataConfiguration(this.configurationTokenField) == null)
                {
                    // Unknown metadata config token.
                    throw new SoapException("GetMetadataConfigurationOptions", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig,
                                            SoapFaultDetail.NoConfig);
                }

                m_Token = configurationTokenField;
            }

            return uri.Uri;
        }

        /// <remarks/>
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetMetadataConfigurationOptionsResponse response = new GetMetadataConfigurationOptionsResponse();

            response.Options = new Ion.Services.Web.OnVif.Common.MetadataConfigurationOptions();
            response.Options.PTZStatusFilterOptions = new PTZStatusFilterOptions();
            response.Options.PTZStatusFilterOptions.PanTiltPositionSupported = false;
            response.Options.PTZStatusFilterOptions.PanTiltStatusSupported = false;
            response.Options.PTZStatusFilterOptions.ZoomPositionSupported = false;
            response.Options.PTZStatusFilterOptions.ZoomStatusSupported = false;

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
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver20/media/wsdl")]
    [XmlRootAttribute(Namespace = "http://www.onvif.org/ver20/media/wsdl", IsNullable = false)]
    public class GetMetadataConfigurationOptionsResponse : IXmlSerializable
    {
        private Ion.Services.Web.OnVif.Common.MetadataConfigurationOptions optionsField;

        /// <remarks/>
        public Ion.Services.Web.OnVif.Common.MetadataConfigurationOptions Options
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

        /// <remarks/>
        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        /// <remarks/>
        public void ReadXml(XmlReader reader)
        {
            throw new NotImplementedException();
        }

        /// <remarks/>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(CommonNamespaces.OnVifMedia2NamespacePrefix, "GetMetadataConfigurationOptionsResponse", CommonNamespaces.OnVifMedia2Namespace);
            ((IXmlSerializable)this.optionsField).WriteXml(writer);
            writer.WriteEndElement();
        }
    }
}
