using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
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
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.ntpserver,system.dhcpntpserver,system.ntpservermode&format=noformat")]
    public class GetNTP : OnVifBase, IXmlSerializable
    {
        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.readsystem;
            }
        }
        public override string SerializeFromGetRequest(HttpRequestArgs args)
        {
            GetNTPResponse response = new GetNTPResponse();
            HttpComponent systemComponent = args.GetHttpComponent("system");
            if (systemComponent != null)
            {
                HttpAttribute ntpserver = systemComponent.GetAttribute("ntpserver");
                HttpAttribute ntpservermode = systemComponent.GetAttribute("ntpservermode");
                HttpAttribute dhcpntpservers = systemComponent.GetAttribute("dhcpntpserver");

                bool fromdhcp = false;
                if (ntpservermode != null && ntpservermode.PropertyDescription != null)
                {
                    if (ntpservermode.PropertyDescription.Status == AttributeStatus.ok || ntpservermode.PropertyDescription.Status == AttributeStatus.unknown)
                    {
                        if (Convert.ToString(ntpservermode.PropertyDescription.Value) != "manual")
                            fromdhcp = true;
                    }
                }

                response.NTPInformation = new NTPInformation();
                response.NTPInformation.FromDHCP = fromdhcp;
                if (fromdhcp)
                {
                    if (dhcpntpservers != null && dhcpntpservers.PropertyDescription != null)
                    {
                        if (dhcpntpservers.PropertyDescription.Status == AttributeStatus.ok || dhcpntpservers.PropertyDescription.Status == AttributeStatus.unknown)
                        {
                            response.NTPInformation.NTPFromDHCP = new NetworkHost[] { new NetworkHost() };
                            response.NTPInformation.NTPFromDHCP[0].IPv4Address = Convert.ToString(dhcpntpservers.PropertyDescription.Value);
                            response.NTPInformation.NTPFromDHCP[0].Type = NetworkHostType.IPv4;
                        }
                    }
                }
                else
                {
                    if (ntpserver != null && ntpserver.PropertyDescription != null)
                    {
                        if (ntpserver.PropertyDescription.Status == AttributeStatus.ok || ntpserver.PropertyDescription.Status == AttributeStatus.unknown)
                        {
                            response.NTPInformation.NTPManual = new NetworkHost[] { new NetworkHost() };
                            string server_add = Convert.ToString(ntpserver.PropertyDescription.Value);
                            if (Ion.Framework.Helpers.IPAddressEx.TryParse(server_add) != null
                                || String.IsNullOrEmpty(server_add) || String.Compare(server_add, "0.0.0.0", true) == 0)
                            {
                                response.NTPInformation.NTPManual[0].IPv4Address = server_add;
                                response.NTPInformation.NTPManual[0].Type = NetworkHostType.IPv4;
                            }
                            else
                            {
                                response.NTPInformation.NTPManual[0].DNSname = server_add;
                                response.NTPInformation.NTPManual[0].Type = NetworkHostType.DNS;
                            }

                        }
                    }
                }
            }
            return OnVifService.Serialize(response);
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
    public class GetNTPResponse
    {

        private NTPInformation nTPInformationField;

        /// <remarks/>
        public NTPInformation NTPInformation
        {
            get
            {
                return this.nTPInformationField;
            }
            set
            {
                this.nTPInformationField = value;
            }
        }
    }

}
