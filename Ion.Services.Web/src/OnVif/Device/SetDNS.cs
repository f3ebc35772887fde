using System;
using System.Text;
using System.Net;
using Ion.Services.Web.Core;
using Ion.Framework;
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
    [IonApiMappingRequest("/services/configuration.ion", "action=setparams&format=text", true)]
    public class SetDNS : OnVifBase
    {
        private bool fromDHCPField;
        private string[] searchDomainField;
        private Ion.Services.Web.OnVif.Common.IPAddress[] dNSManualField;
        public override OnVifAccess GetAccessLevel
        {
            get
            {
                return OnVifAccess.writesystem;
            }
        }
        public override string TranslateRequest()
        {
            StringBuilder builder = new StringBuilder();

            m_MustSave = true;

            if (fromDHCPField)
            {
                builder.AppendFormat("{0}={1}{2}", "system.automaticdns", true, Environment.NewLine);
                builder.AppendFormat("{0}={1}{2}", "system.automaticdefaultdomain", true, Environment.NewLine);
            }
            else
            {
                if (dNSManualField != null && dNSManualField.Length > 0)
                {
                    builder.AppendFormat("{0}={1}{2}", "system.automaticdns", false, Environment.NewLine);
                    if (dNSManualField[0].IPv4Address == null)
                        builder.AppendFormat("{0}={1}{2}", "system.primarydnsv4", "0.0.0.0", Environment.NewLine);
                    else
                    {
                        System.Net.IPAddress address = null;
                        string[] fields = dNSManualField[0].IPv4Address.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                        if (!System.Net.IPAddress.TryParse(dNSManualField[0].IPv4Address, out address) || fields.Length != 4)
                            throw new SoapException(
                                SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidIPv4Address, SoapFaultDetail.ServiceNotSupported);

                        builder.AppendFormat("{0}={1}{2}", "system.primarydnsv4", dNSManualField[0].IPv4Address, Environment.NewLine);

                        if (dNSManualField.Length > 1)
                        {
                            fields = dNSManualField[1].IPv4Address.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                            if (!System.Net.IPAddress.TryParse(dNSManualField[1].IPv4Address, out address) || fields.Length != 4)
                                throw new SoapException(
                                    SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidIPv4Address, SoapFaultDetail.ServiceNotSupported);

                            builder.AppendFormat("{0}={1}{2}", "system.secondarydnsv4", dNSManualField[1].IPv4Address, Environment.NewLine);
                        }
                    }

                }

                if (searchDomainField != null && searchDomainField.Length > 0)
                {
                    if (searchDomainField[0] != null && searchDomainField[0].IndexOfAny(new char[] { '\r', '\n' }) >= 0)
                        throw new SoapException(
                            SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidIPv4Address, SoapFaultDetail.ServiceNotSupported);

                    builder.AppendFormat("{0}={1}{2}", "system.defaultdomainname", searchDomainField[0], Environment.NewLine);
                    builder.AppendFormat("{0}={1}{2}", "system.automaticdefaultdomain", false, Environment.NewLine);
                }
            }

            return GenerateSetParamsPayload(builder.ToString(), true);

        }
        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            return SerializeXmlResponse(new SetDNSResponse(), 1024);
        }
        public bool FromDHCP
        {
            get
            {
                return this.fromDHCPField;
            }
            set
            {
                this.fromDHCPField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SearchDomain", DataType = "token")]
        public string[] SearchDomain
        {
            get
            {
                return this.searchDomainField;
            }
            set
            {
                this.searchDomainField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DNSManual")]
        public Ion.Services.Web.OnVif.Common.IPAddress[] DNSManual
        {
            get
            {
                return this.dNSManualField;
            }
            set
            {
                this.dNSManualField = value;
            }
        }
    }
}
