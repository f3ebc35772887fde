namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioEncoderConfigurationsResponse {
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3752.0")]
    public class XmlSerializationWriterGetAudioEncoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        public void Write84_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetAudioEncoderConfigurationsResponse", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            TopLevelElement();
            Write83_Item("GetAudioEncoderConfigurationsResponse", "http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse)(o)), false, false);
        }
        
        private void Write83_Item(string n, string ns, Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            }
            Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration[] a = ((Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration[])(o.Configurations));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    Write82_AudioEncoder2Configuration("Configurations", "http://www.onvif.org/ver20/media/wsdl", ((Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration)(a[ia])), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        private void Write82_AudioEncoder2Configuration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("AudioEncoder2Configuration", "http://www.onvif.org/ver10/schema");
            }
            WriteAttribute("token", "", ((string)(o.token)));
            System.Xml.XmlAttribute[] a1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1 != null)) {
                for (int ia = 0; (ia < a1.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a1[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(ai)), o);
                }
            }
            WriteElementString("Name", "http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            WriteElementString("Encoding", "http://www.onvif.org/ver10/schema", ((string)(o.Encoding)));
            Write4_MulticastConfiguration("Multicast", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.MulticastConfiguration)(o.Multicast)), false, false);
            WriteElementStringRaw("Bitrate", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Bitrate))));
            WriteElementStringRaw("SampleRate", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.SampleRate))));
            System.Xml.XmlElement[] a2 = ((System.Xml.XmlElement[])(o.Any));
            if ((a2 != null)) {
                for (int ia = 0; (ia < a2.Length); ia = (ia + 1)) {
                    if (((a2[ia] != null) 
                                || (a2[ia] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a2[ia])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a2[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private void Write4_MulticastConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.MulticastConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("MulticastConfiguration", "http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a1 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a1 != null)) {
                for (int ia = 0; (ia < a1.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a1[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(ai)), o);
                }
            }
            Write3_IPAddress("Address", "http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IPAddress)(o.Address)), false, false);
            WriteElementStringRaw("Port", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Port))));
            WriteElementStringRaw("TTL", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.TTL))));
            WriteElementStringRaw("AutoStart", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            System.Xml.XmlElement[] a2 = ((System.Xml.XmlElement[])(o.Any));
            if ((a2 != null)) {
                for (int ia = 0; (ia < a2.Length); ia = (ia + 1)) {
                    if (((a2[ia] != null) 
                                || (a2[ia] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a2[ia])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a2[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private void Write3_IPAddress(string n, string ns, Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.IPAddress))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType("IPAddress", "http://www.onvif.org/ver10/schema");
            }
            WriteElementString("Type", "http://www.onvif.org/ver10/schema", Write2_IPType(((Ion.Services.Web.OnVif.Common.IPType)(o.Type))));
            WriteElementString("IPv4Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv4Address)));
            WriteElementString("IPv6Address", "http://www.onvif.org/ver10/schema", ((string)(o.IPv6Address)));
            WriteEndElement(o);
        }
        
        private string Write2_IPType(Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.IPType.IPv4:
                    s = "IPv4";
                    break;
                case Ion.Services.Web.OnVif.Common.IPType.IPv6:
                    s = "IPv6";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Media2.IPType");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
}
