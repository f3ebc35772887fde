using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Linq;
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
    public class GetOSDs : OnVifBase, System.Xml.Serialization.IXmlSerializable { 
        private string oSDTokenField;

        private string configurationTokenField;

        public override OnVifAccess GetAccessLevel
        {
            get { return OnVifAccess.readmedia; }
        }

        public override Uri GetIonApiRequest(HttpContext context)
        {
            UriBuilder builder = new UriBuilder(base.GetIonApiRequest(context));

            return builder.Uri;
        }

        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetOSDsResponse response = new GetOSDsResponse();
            List<OSDConfiguration> list = new List<OSDConfiguration>();

            if (!String.IsNullOrEmpty(oSDTokenField))
            { 
                OnVifHelper.GetMediaInstance().UpdateOSDConfiguration(oSDTokenField);
                OSDConfiguration conf = OnVifHelper.GetMediaInstance().GetOSDConfiguration(oSDTokenField);
                if (conf != null && conf.IsEnabled)
                    list.Add(conf);
            }
            else if (!String.IsNullOrEmpty(configurationTokenField))
            {
                OnVifHelper.GetMediaInstance().GetOSDConfigurations.ForEach(
                    x =>
                    {
                        OnVifHelper.GetMediaInstance().UpdateOSDConfiguration(x.token);
                        if (x.IsEnabled && x.VideoSourceConfigurationToken != null && x.VideoSourceConfigurationToken.Value == configurationTokenField)
                            list.Add(x);
                    });
            }
            else
            {
                OnVifHelper.GetMediaInstance().UpdateOSDConfiguration(null);
                OnVifHelper.GetMediaInstance().GetOSDConfigurations.ForEach(
                    x =>
                    {
                        if (x.IsEnabled)
                            list.Add(x);
                    });
            }

            response.OSDs = list.ToArray();

            return OnVifService.Serialize(response);
        }

        public string OSDToken {
            get { return this.oSDTokenField; }
            set { this.oSDTokenField = value; }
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
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (reader.LocalName == "OSDToken")
                        this.oSDTokenField = reader.ReadString();
                    else if (reader.LocalName == "ConfigurationToken")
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
    public class GetOSDsResponse {
        
        private OSDConfiguration[] oSDsField;
        
        [System.Xml.Serialization.XmlElementAttribute("OSDs")]
        public OSDConfiguration[] OSDs {
            get {
                return this.oSDsField;
            }
            set {
                this.oSDsField = value;
            }
        }
    }
}
