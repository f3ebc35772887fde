/*
 * Turns a GetNTPResponse object graph into XML in the ONVIF device and schema namespaces.
 * Write8_GetNTPResponse starts the document and hands the object to Write7, which writes the
 * wrapper element and calls Write6 for NTPInformation. Write6 calls Write4 once per host in each
 * host list and Write5 for its extension, and Write4 in turn uses Write3 and Write1. Each helper
 * follows one pattern: skip or null-tag a null value, reject subclasses unless a type attribute is
 * wanted, open the element, write attributes, write children in schema order, then close. Every
 * call made here passes isNullable and needType as false, so null children are left out and no
 * xsi:type is emitted.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetNTPResponse {
    using System.Xml.Serialization;
    using System;
    
    
    /// <summary>
    /// XmlSerializationWriter is added by SGEN for the assembly level serializer.
    /// </summary>
    public class XmlSerializationWriterGetNTPResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null root still yields a document holding one empty GetNTPResponse element in the
        /// device wsdl namespace. A non-null object that is not a GetNTPResponse fails the cast
        /// below with InvalidCastException.
        /// </summary>
        public void Write8_GetNTPResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag(@"GetNTPResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write7_GetNTPResponse(@"GetNTPResponse", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetNTPResponse)(o)), false, false);
        }
        
        private void Write7_GetNTPResponse(string n, string ns, Ion.Services.Web.OnVif.Device.GetNTPResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // The exact-type test makes an instance of a class derived from GetNTPResponse throw
            // rather than be written, since no derived types are mapped here.
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Device.GetNTPResponse)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            }
            // NTPInformation is the only child; when it is null Write6 returns without writing,
            // which leaves an empty GetNTPResponse element.
            this.Write6_NTPInformation(@"NTPInformation", @"http://www.onvif.org/ver10/device/wsdl", o.NTPInformation, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write6_NTPInformation(string n, string ns, Ion.Services.Web.OnVif.Common.NTPInformation o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NTPInformation)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"NTPInformation", @"http://www.onvif.org/ver10/schema");
            }
            // Extra attributes are written right after WriteStartElement and before any child
            // element, because the underlying XmlWriter cannot add attributes once element content
            // has started.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = a[i];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // FromDHCP is a bool and is always written. XmlConvert gives lowercase XML boolean
            // text, so true becomes "true".
            this.WriteElementStringRaw(@"FromDHCP", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.FromDHCP))));
            // Each host becomes its own repeated NTPFromDHCP element with no wrapper element. A
            // null list writes nothing, and a null entry inside it is skipped because isNullable
            // is false. Two DHCP hosts and one manual host give two NTPFromDHCP elements followed
            // by one NTPManual element.
            Ion.Services.Web.OnVif.Common.NetworkHost[] a_2 = o.NTPFromDHCP;
            if ((a_2 != null)) {
                for (int i = 0; (i < a_2.Length); i = (i + 1)) {
                    this.Write4_NetworkHost(@"NTPFromDHCP", @"http://www.onvif.org/ver10/schema", a_2[i], false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.NetworkHost[] a_3 = o.NTPManual;
            if ((a_3 != null)) {
                for (int i = 0; (i < a_3.Length); i = (i + 1)) {
                    this.Write4_NetworkHost(@"NTPManual", @"http://www.onvif.org/ver10/schema", a_3[i], false, false);
                }
            }
            this.Write5_NTPInformationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write5_NTPInformationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.NTPInformationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NTPInformationExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"NTPInformationExtension", @"http://www.onvif.org/ver10/schema");
            }
            // Extension content is copied node by node as literal XML. Null entries still reach
            // WriteElementLiteral, which writes nothing for them because isNullable is false.
            System.Xml.XmlElement[] a = o.Any;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    if ((((a[i] != null) 
                                && (a[i] is System.Xml.XmlElement)) 
                                || (a[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        private void Write4_NetworkHost(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkHost o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NetworkHost)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"NetworkHost", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = a[i];
                    this.WriteXmlAttribute(((System.Xml.XmlNode)(attr)), o);
                }
            }
            // Type goes through Write1_NetworkHostType, so an undefined enum value throws before
            // this element's children are written. The three address fields use
            // WriteElementString, which omits the element when the string is null. A DNS host with
            // only DNSname set therefore yields just the Type and DNSname elements.
            this.WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", this.Write1_NetworkHostType(o.Type));
            this.WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", o.IPv4Address);
            this.WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", o.IPv6Address);
            this.WriteElementString(@"DNSname", @"http://www.onvif.org/ver10/schema", o.DNSname);
            this.Write3_NetworkHostExtension(@"Extension", @"http://www.onvif.org/ver10/schema", o.Extension, false, false);
            this.WriteEndElement(o);
        }
        
        private void Write3_NetworkHostExtension(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkHostExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.NetworkHostExtension)))) {
                throw this.CreateUnknownTypeException(o);
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType(@"NetworkHostExtension", @"http://www.onvif.org/ver10/schema");
            }
            // As with NTPInformationExtension, each element in Any is written back verbatim.
            System.Xml.XmlElement[] a = o.Any;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    if ((((a[i] != null) 
                                && (a[i] is System.Xml.XmlElement)) 
                                || (a[i] == null))) {
                        this.WriteElementLiteral(((System.Xml.XmlNode)(a[i])), "", null, false, true);
                    }
                    else {
                        throw this.CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps the enum to its schema text by member name. A value outside the three members, such
        /// as (NetworkHostType)7, throws; the exception carries the number formatted invariantly as
        /// "7" and the enum's full type name.
        /// </summary>
        private string Write1_NetworkHostType(Ion.Services.Web.OnVif.Common.NetworkHostType v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.NetworkHostType.IPv4:
                    s = @"IPv4";
                    break;
                case Ion.Services.Web.OnVif.Common.NetworkHostType.IPv6:
                    s = @"IPv6";
                    break;
                case Ion.Services.Web.OnVif.Common.NetworkHostType.DNS:
                    s = @"DNS";
                    break;
                default:
                    throw this.CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.NetworkHostType");
            }
            return s;
        }
        
        protected override void InitCallbacks() {
        }
    }
}
