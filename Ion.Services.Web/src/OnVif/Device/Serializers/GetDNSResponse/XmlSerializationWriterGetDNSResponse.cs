namespace Ion.Services.Web.OnVif.Device.Serializers.GetDNSResponse {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    public class XmlSerializationWriterGetDNSResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write7_GetDNSResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("GetDNSResponse", "http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write6_GetDNSResponse("GetDNSResponse", "http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetDNSResponse)(o)), false, false);
        }
        
        private void Write6_GetDNSResponse(string n, string ns, Ion.Services.Web.OnVif.Device.GetDNSResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Device.GetDNSResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, "http://www.onvif.org/ver10/device/wsdl");
            }
            this.Write5_DNSInformation("DNSInformation", "http://www.onvif.org/ver10/device/wsdl", o.DNSInformation, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write5_DNSInformation(string n, string ns, Ion.Services.Web.OnVif.Common.DNSInformation o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.DNSInformation))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("DNSInformation", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a_0 = o.AnyAttr;
            if ((a_0 != null)) {
                int ni_0 = 0;
                for (
                ; (ni_0 < a_0.Length); 
                ni_0 = (ni_0 + 1)) {
                    System.Xml.XmlAttribute a_0i_0 = ((System.Xml.XmlAttribute)(a_0[ni_0]));
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(a_0i_0)), o);
                }
            }
            this.WriteElementStringRaw("FromDHCP", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.FromDHCP));
            string[] a_1 = o.SearchDomain;
            if ((a_1 != null)) {
                int ni_1 = 0;
                for (
                ; (ni_1 < a_1.Length); 
                ni_1 = (ni_1 + 1)) {
                    this.WriteElementString("SearchDomain", "http://www.onvif.org/ver10/schema", a_1[ni_1]);
                }
            }
            Ion.Services.Web.OnVif.Common.IPAddress[] a_2 = o.DNSFromDHCP;
            if ((a_2 != null)) {
                int ni_2 = 0;
                for (
                ; (ni_2 < a_2.Length); 
                ni_2 = (ni_2 + 1)) {
                    this.Write3_IPAddress("DNSFromDHCP", "http://www.onvif.org/ver10/schema", a_2[ni_2], false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.IPAddress[] a_3 = o.DNSManual;
            if ((a_3 != null)) {
                int ni_3 = 0;
                for (
                ; (ni_3 < a_3.Length); 
                ni_3 = (ni_3 + 1)) {
                    this.Write3_IPAddress("DNSManual", "http://www.onvif.org/ver10/schema", a_3[ni_3], false, false);
                }
            }
            this.Write4_DNSInformationExtension("Extension", "http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write4_DNSInformationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.DNSInformationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.DNSInformationExtension))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("DNSInformationExtension", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlElement[] a_0 = o.Any;
            if ((a_0 != null)) {
                int ni_0 = 0;
                for (
                ; (ni_0 < a_0.Length); 
                ni_0 = (ni_0 + 1)) {
                    if (((a_0[ni_0] != null) 
                                || (a_0[ni_0] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a_0[ni_0])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a_0[ni_0]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write3_IPAddress(string n, string ns, Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.IPAddress))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("IPAddress", "http://www.onvif.org/ver10/schema");
            }
            this.WriteElementString("Type", "http://www.onvif.org/ver10/schema", this.Write1_IPType(o.Type));
            this.WriteElementString("IPv4Address", "http://www.onvif.org/ver10/schema", o.IPv4Address);
            this.WriteElementString("IPv6Address", "http://www.onvif.org/ver10/schema", o.IPv6Address);
            this.WriteEndElement(o);
        }
        
        private string Write1_IPType(Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.IPType.IPv4:
                    s = "IPv4";
                    break;
                case Ion.Services.Web.OnVif.Common.IPType.IPv6:
                    s = "IPv6";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
}
