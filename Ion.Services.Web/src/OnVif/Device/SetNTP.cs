using System;
using Ion.Services.Web.Core;
using Ion.Services.Web.OnVif.Common;
using System.Text;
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
    public class SetNTP : OnVifBase
    {

        private bool fromDHCPField;

        private NetworkHost[] nTPManualField;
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
                builder.AppendFormat("{0}={1}{2}", "system.ntpservermode", "fromdhcp", Environment.NewLine);
                m_MustSave = false;
            }
            else
            {
                if (nTPManualField != null && nTPManualField.Length > 0)
                {
                    string ntpserver = null;

                    if (nTPManualField[0].Type == NetworkHostType.IPv4)
                    {
                        if (String.IsNullOrEmpty(nTPManualField[0].IPv4Address))
                            ntpserver = "0.0.0.0";
                        else
                        {
                            System.Net.IPAddress address = null;
                            string[] fields = nTPManualField[0].IPv4Address.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                            if (!System.Net.IPAddress.TryParse(nTPManualField[0].IPv4Address, out address) || fields.Length != 4)
                                throw new SoapException(
                                    SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidIPv4Address, SoapFaultDetail.ServiceNotSupported);
                            else
                                ntpserver = nTPManualField[0].IPv4Address;
                        }
                    }
                    else if (nTPManualField[0].Type == NetworkHostType.DNS)
                    {
                        if (String.IsNullOrEmpty(nTPManualField[0].DNSname))
                            ntpserver = "0.0.0.0";
                        else if (nTPManualField[0].DNSname.IndexOfAny(new char[] { '\r', '\n' }) >= 0)
                            throw new SoapException(
                                SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidIPv4Address, SoapFaultDetail.ServiceNotSupported);
                        else
                            ntpserver = nTPManualField[0].DNSname;
                    }
                    else
                        throw new SoapException(
                               SoapErrorCode.Sender, SoapErrorSubCode.InvalidArgVal, SoapErrorSubSubCode.InvalidIPv4Address, SoapFaultDetail.ServiceNotSupported);

                    builder.AppendFormat("{0}={1}{2}", "system.ntpservermode", "manual", Environment.NewLine);
                    builder.AppendFormat("{0}={1}{2}", "system.ntpserver", ntpserver, Environment.NewLine);
                }
            }

            return GenerateSetParamsPayload(builder.ToString(), true);

        }

        public override string SerializeFromActionRequest(string ionApiPayload, HttpRequestArgs args)
        {
            OnVifHelper.GetInstance().ResetCachedOnVifResponse(OnVifCommands.GetNTP);
            return SerializeXmlResponse(new SetNTPResponse(), 1024);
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NTPManual")]
        public NetworkHost[] NTPManual
        {
            get
            {
                return this.nTPManualField;
            }
            set
            {
                this.nTPManualField = value;
            }
        }
    }
}
