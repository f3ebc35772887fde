using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ion.Soap.Common;

namespace Ion.Services.Web.OnVif.Device
{

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.onvif.org/ver10/device/wsdl", IsNullable = false)]
    [IonApiMappingRequest("/services/configuration.ion", "sel=paramlist&params=system.primarydnsv4,system.secondarydnsv4,system.defaultdomainname,system.automaticdefaultdomain,system.automaticdns,system.autoprimarydnsv4,system.autosecondarydnsv4,system.automaticdefaultdomainname&format=noformat", false)]
    public class GetDNS : OnVifBase, IXmlSerializable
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
            GetDNSResponse response = new GetDNSResponse();
            response.DNSInformation = new DNSInformation();
            response.DNSInformation.FromDHCP = false;
            bool dhcp = false;
            bool isDefaultDomainNameAuto = true;

            List<IPAddress> lstDnses = new List<IPAddress> { new IPAddress() };
            IServiceManager service = ServiceManager.GetInstance();
            PropertyDescription pd = service.GetPropertyDescription("system.automaticdns");
            if (pd != null)
                dhcp = Convert.ToBoolean(pd.Value);
            if (dhcp)
            {
                pd = service.GetPropertyDescription("system.autoprimarydnsv4");
                if (pd != null)
                {
                    string dns = Convert.ToString(pd.Value);
                    if (!String.IsNullOrEmpty(dns) && String.Compare(dns, "0.0.0.0", true) != 0)
                    {
                        lstDnses[0].IPv4Address = dns;
                        lstDnses[0].Type = IPType.IPv4;
                    }
                }

                pd = service.GetPropertyDescription("system.autosecondarydnsv4");
                if (pd != null)
                {
                    string dns = Convert.ToString(pd.Value);
                    if (!String.IsNullOrEmpty(dns) && String.Compare(dns, "0.0.0.0", true) != 0)
                    {
                        lstDnses.Add(new IPAddress());
                        lstDnses[1].IPv4Address = dns;
                        lstDnses[1].Type = IPType.IPv4;
                    }
                }
            }
            else
            {
                pd = service.GetPropertyDescription("system.primarydnsv4");
                if (pd != null)
                {
                    string dns = Convert.ToString(pd.Value);
                    if (!String.IsNullOrEmpty(dns) && String.Compare(dns, "0.0.0.0", true) != 0)
                    {
                        lstDnses[0].IPv4Address = dns;
                        lstDnses[0].Type = IPType.IPv4;
                    }
                }

                pd = service.GetPropertyDescription("system.secondarydnsv4");
                if (pd != null)
                {
                    string dns = Convert.ToString(pd.Value);
                    if (!String.IsNullOrEmpty(dns) && String.Compare(dns, "0.0.0.0", true) != 0)
                    {
                        lstDnses.Add(new IPAddress());
                        lstDnses[1].IPv4Address = dns;
                        lstDnses[1].Type = IPType.IPv4;
                    }
                }
            }

            List<string> lstDomains = new List<string>();
            isDefaultDomainNameAuto = true;
            pd = service.GetPropertyDescription("system.automaticdefaultdomain");
            if (pd != null)
                isDefaultDomainNameAuto = Convert.ToBoolean(pd.Value);
            if (isDefaultDomainNameAuto)
            {
                pd = service.GetPropertyDescription("system.automaticdefaultdomainname");
                if (pd != null)
                {
                    string dm = Convert.ToString(pd.Value);
                    if (!String.IsNullOrEmpty(dm))
                        lstDomains.Add(dm);
                }
            }
            else
            {
                pd = service.GetPropertyDescription("system.defaultdomainname");
                if (pd != null)
                {
                    string dm = Convert.ToString(pd.Value);
                    if (!String.IsNullOrEmpty(dm))
                        lstDomains.Add(dm);
                }

            }

            if (dhcp)
            {
                response.DNSInformation.DNSFromDHCP = lstDnses.ToArray();
                response.DNSInformation.DNSManual = new List<IPAddress> { }.ToArray();
            }
            else
            {
                response.DNSInformation.DNSManual = lstDnses.ToArray();
                response.DNSInformation.DNSFromDHCP = new List<IPAddress> { }.ToArray();
            }

            response.DNSInformation.SearchDomain = lstDomains.ToArray();
            if (isDefaultDomainNameAuto && dhcp)
                response.DNSInformation.FromDHCP = true;
            else
                response.DNSInformation.FromDHCP = false;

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
    public class GetDNSResponse
    {

        private DNSInformation dNSInformationField;

        /// <remarks/>
        public DNSInformation DNSInformation
        {
            get
            {
                return this.dNSInformationField;
            }
            set
            {
                this.dNSInformationField = value;
            }
        }
    }

}
