using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Media
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    [IonApiMappingRequestAttribute("/services/configuration.ion", "sel=paramlist&params=system.datetime&format=noformat", false)]
    public class GetOSDOptions : OnVifBase, System.Xml.Serialization.IXmlSerializable {
        private string configurationTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override Uri GetIonApiRequest(HttpContext context)
        {
            UriBuilder builder = new UriBuilder(base.GetIonApiRequest(context));

            if (!string.IsNullOrEmpty(configurationTokenField) && OnVifHelper.GetMediaInstance().GetVideoSourceConfiguration(configurationTokenField) == null)
                throw new SoapException("GetOSDOptions", SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.NoConfig, SoapFaultDetail.NoConfig);

            return builder.Uri;
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetOSDOptionsResponse response = new GetOSDOptionsResponse();
            Framework.Core.ServiceManager.GetInstance();

            response.OSDOptions = new OSDConfigurationOptions();
            response.OSDOptions.MaximumNumberOfOSDs = new MaximumNumberOfOSDs();

            response.OSDOptions.MaximumNumberOfOSDs.Total = 1;
            response.OSDOptions.MaximumNumberOfOSDs.DateAndTime = 1;
            response.OSDOptions.MaximumNumberOfOSDs.DateAndTimeSpecified = true;
            response.OSDOptions.MaximumNumberOfOSDs.PlainText = 1;
            response.OSDOptions.MaximumNumberOfOSDs.PlainTextSpecified = true;
            response.OSDOptions.MaximumNumberOfOSDs.Time = 1;
            response.OSDOptions.MaximumNumberOfOSDs.TimeSpecified = true;

            response.OSDOptions.Type = new OSDType[] { OSDType.Text };

            response.OSDOptions.TextOption = new OSDTextOptions();
            response.OSDOptions.TextOption.Type = new string[] { "Plain", "DateAndTime", "Time" };
            response.OSDOptions.TextOption.TimeFormat = new string[] { "HH:mm:ss" };
            response.OSDOptions.TextOption.DateFormat = new string[] { "yyyy-MM-dd" };

            response.OSDOptions.TextOption.FontSizeRange = new IntRange { Min = 14, Max = 24 };

            response.OSDOptions.PositionOption = new string[] { "Custom" };

            return OnVifService.Serialize(response);
        }

        public string ConfigurationToken {
            get { return this.configurationTokenField; }
            set { this.configurationTokenField = value; }
        }

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader) {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.LocalName == "ConfigurationToken")
                        this.configurationTokenField = reader.ReadString();
                }
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer) {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/media/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.onvif.org/ver10/media/wsdl", IsNullable=false)]
    public class GetOSDOptionsResponse {
        
        private OSDConfigurationOptions oSDOptionsField;
        
        public OSDConfigurationOptions OSDOptions {
            get {
                return this.oSDOptionsField;
            }
            set {
                this.oSDOptionsField = value;
            }
        }
    }
}
