using Ion.Framework;
using Ion.Framework.Core;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device
{

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.hostname&format=noformat")]
    public class GetHostname : OnVifBase, IXmlSerializable
    {
        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.preauth;
            }
        }
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetHostnameResponse response = new GetHostnameResponse();

            response.HostnameInformation = new HostnameInformation();
            response.HostnameInformation.FromDHCP = false;

            HttpComponent systemComponent = args.GetHttpComponent("system");
            if (systemComponent != null)
            {
                HttpAttribute hostname = systemComponent.GetAttribute("hostname");
                if (hostname != null && hostname.PropertyDescription != null)
                {
                    if (hostname.PropertyDescription.Status == AttributeStatus.ok || hostname.PropertyDescription.Status == AttributeStatus.unknown)
                    {
                        response.HostnameInformation = new HostnameInformation();
                        response.HostnameInformation.FromDHCP = false;
                        response.HostnameInformation.Name = Convert.ToString(hostname.PropertyDescription.Value);
                    }
                }
            }

            OnVifHelper.GetInstance().SetCachedOnVifResponse(OnVifCommands.GetHostname, OnVifService.Serialize(response));

            return OnVifHelper.GetInstance().GetCachedOnVifResponse(OnVifCommands.GetHostname);
        }

        public XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        public void ReadXml(XmlReader reader)
        {

        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotImplementedException();
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    public class GetHostnameResponse
    {

        private HostnameInformation hostnameInformationField;

        /// <remarks/>
        public HostnameInformation HostnameInformation
        {
            get
            {
                return this.hostnameInformationField;
            }
            set
            {
                this.hostnameInformationField = value;
            }
        }
    }
}
