/*
 * Turns a GetNetworkInterfacesResponse object graph into ONVIF device-service XML by walking it
 * top-down with the XmlSerializationWriter primitives it inherits. The public entry
 * Write83_GetNetworkInterfacesResponse starts the document and hands off to a chain of private
 * writers, one per type. Each writer opens an element, writes its attributes, writes its child
 * elements in a fixed order and closes the element; enum fields go through small switch functions
 * that return the wire text. All writers share the base class's output, so each must close exactly
 * the element it opened for the nesting to stay balanced. Every call between writers passes
 * isNullable and needType as false, so null children are left out, xsi:type is never emitted, and
 * an object whose runtime type is a subclass of the declared type causes an exception.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetNetworkInterfacesResponse {
    using System.Xml;
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Globalization;
    using Ion.Services.Web.OnVif.Device;
    using Ion.Services.Web.OnVif.Common;
    
    
    /// <summary>
    /// Declares no fields of its own; all output state, including the writer the methods emit to,
    /// comes from the XmlSerializationWriter base class.
    /// </summary>
    public class XmlSerializationWriterGetNetworkInterfacesResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Entry point that takes the response as object. A null argument still yields a document
        /// whose only content is an empty GetNetworkInterfacesResponse element in the device
        /// namespace. A non-null argument that is not a GetNetworkInterfacesResponse fails at the
        /// explicit cast.
        /// </summary>
        public void Write83_GetNetworkInterfacesResponse(object o) {
            // The document is started before the null check, so both branches begin the document
            // before writing the root element.
            WriteStartDocument();
            if ((o == null)) {
                // The null response becomes an element with no content and no nil marker, and the
                // method then returns without writing anything else.
                WriteEmptyTag(@"GetNetworkInterfacesResponse", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            // needType is false, so the argument must be exactly GetNetworkInterfacesResponse; a
            // derived instance passes the cast here but is rejected by the type check in Write82
            // rather than tagged with xsi:type.
            Write82_GetNetworkInterfacesResponse(@"GetNetworkInterfacesResponse", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Writes the response element and one NetworkInterfaces child per array entry. Those
        /// children keep the device namespace, while their inner content is written in the schema
        /// namespace by Write81_NetworkInterface.
        /// </summary>
        private void Write82_GetNetworkInterfacesResponse(string n, string ns, Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse o, bool isNullable, bool needType) {
            // Null handling shared by every element writer in this class: with isNullable true a
            // nil-marked element would be written, with false nothing is written at all. Callers
            // here always pass false, so a null object produces no element.
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // GetType is compared with ==, so a subclass instance fails the check even though it
            // is assignable to the parameter type. The same exact-type rule is repeated in every
            // element writer below.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Device.GetNetworkInterfacesResponse))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            // Only reached when needType is true, which no call in this class passes.
            if ((needType == true)) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            // A null array writes no NetworkInterfaces children, and an empty array gives the same
            // output, so a reader of the XML cannot tell the two apart.
            Ion.Services.Web.OnVif.Common.NetworkInterface[] a = ((Ion.Services.Web.OnVif.Common.NetworkInterface[])(o.@NetworkInterfaces));
            if ((a != null)) {
                // Entries are written in array order, and a null entry is skipped because Write81
                // returns early for null when isNullable is false. For example, an array of [A,
                // null, B] yields two NetworkInterfaces elements, A then B.
                for (int ia = 0; (ia < a.Length); ia++) {
                    Write81_NetworkInterface(@"NetworkInterfaces", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Common.NetworkInterface)(a[ia])), false, false);
                }
            }
            // Closes the element opened by WriteStartElement above; it has to come after all child
            // writes so the children nest inside it.
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one interface: the token attribute and any extra attributes first, then Enabled,
        /// Info, Link, IPv4, IPv6 and Extension in that order. Each complex child is delegated to
        /// its own writer.
        /// </summary>
        private void Write81_NetworkInterface(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkInterface o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.NetworkInterface))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"NetworkInterface", @"http://www.onvif.org/ver10/schema");
            // The empty namespace argument keeps the token attribute unqualified, unlike the child
            // elements, which are all in the schema namespace.
            WriteAttribute(@"token", @"", ((string)(o.@token)));
            // Extra attributes have to be written here, before any child element, because an
            // XmlWriter can only add attributes while the start tag is still open. Moving this
            // loop below the first child write would break the output.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute tempAttr1 = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(tempAttr1)), o);
                }
            }
            // Enabled is a non-nullable bool, so it is always written. XmlConvert gives lowercase
            // text, so true becomes "true"; that text has no characters needing escaping, so it is
            // written raw.
            WriteElementStringRaw(@"Enabled", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.@Enabled))));
            // Info, Link, IPv4, IPv6 and Extension are each left out entirely when the
            // corresponding property is null, since isNullable is false in every call.
            Write58_NetworkInterfaceInfo(@"Info", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkInterfaceInfo)(o.@Info)), false, false);
            Write61_NetworkInterfaceLink(@"Link", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkInterfaceLink)(o.@Link)), false, false);
            Write64_IPv4NetworkInterface(@"IPv4", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IPv4NetworkInterface)(o.@IPv4)), false, false);
            Write69_IPv6NetworkInterface(@"IPv6", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IPv6NetworkInterface)(o.@IPv6)), false, false);
            Write80_NetworkInterfaceExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension)(o.@Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the interface extension: pass-through elements first, then InterfaceType as a
        /// number, the Dot3 and Dot11 configuration lists, and a nested Extension.
        /// </summary>
        private void Write80_NetworkInterfaceExtension(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"NetworkInterfaceExtension", @"http://www.onvif.org/ver10/schema");
            // Any holds ready-made XmlElement nodes. Each one is copied into the output as a
            // literal element under its own name and namespace, ahead of the typed children.
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.@Any));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            // InterfaceType is cast to int and written as a decimal number, so a value of 6
            // becomes "6". The element is always present.
            WriteElementStringRaw(@"InterfaceType", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.@InterfaceType))));
            // Dot3 entries repeat as sibling Dot3 elements, and all of them come before any Dot11
            // element. A null array contributes nothing.
            Ion.Services.Web.OnVif.Common.Dot3Configuration[] a1 = ((Ion.Services.Web.OnVif.Common.Dot3Configuration[])(o.@Dot3));
            if ((a1 != null)) {
                for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                    Write70_Dot3Configuration(@"Dot3", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Dot3Configuration)(a1[ia1])), false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.Dot11Configuration[] a2 = ((Ion.Services.Web.OnVif.Common.Dot11Configuration[])(o.@Dot11));
            if ((a2 != null)) {
                for (int ia2 = 0; (ia2 < a2.Length); ia2++) {
                    Write78_Dot11Configuration(@"Dot11", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Dot11Configuration)(a2[ia2])), false, false);
                }
            }
            // The nested Extension reuses the element name Extension but has a different type,
            // NetworkInterfaceExtension2, with its own writer.
            Write79_NetworkInterfaceExtension2(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension2)(o.@Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes only the pass-through elements held in Any; this element has no typed children or
        /// attributes of its own.
        /// </summary>
        private void Write79_NetworkInterfaceExtension2(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension2 o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.NetworkInterfaceExtension2))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"NetworkInterfaceExtension2", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.@Any));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one wireless configuration: extra attributes, then SSID, Mode, Alias, Priority,
        /// Security and finally any pass-through elements, in that order.
        /// </summary>
        private void Write78_Dot11Configuration(string n, string ns, Ion.Services.Web.OnVif.Common.Dot11Configuration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Dot11Configuration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"Dot11Configuration", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute tempAttr1 = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(tempAttr1)), o);
                }
            }
            // SSID is a byte array rendered as hexadecimal text by FromByteArrayHex, so bytes that
            // are not printable still fit into the element. For example, bytes 0x41 0x42 become
            // "4142".
            WriteElementStringRaw(@"SSID", @"http://www.onvif.org/ver10/schema", FromByteArrayHex(((byte[])(o.@SSID))));
            // Mode goes through Write71_Dot11StationMode, which returns the schema spelling of the
            // enum or throws for a value that matches no member.
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write71_Dot11StationMode(((Ion.Services.Web.OnVif.Common.Dot11StationMode)(o.@Mode))));
            // Alias and Priority are written as ordinary escaped text; Priority is a string here,
            // so no numeric formatting is applied.
            WriteElementString(@"Alias", @"http://www.onvif.org/ver10/schema", ((string)(o.@Alias)));
            WriteElementString(@"Priority", @"http://www.onvif.org/ver10/schema", ((string)(o.@Priority)));
            // Security sits between the simple fields and the pass-through elements, and the
            // output keeps that position.
            Write77_Dot11SecurityConfiguration(@"Security", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration)(o.@Security)), false, false);
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.@Any));
            if ((a1 != null)) {
                for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                    if (((a1[ia1] != null) 
                                || (a1[ia1] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a1[ia1])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a1[ia1]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the wireless security block: extra attributes, then Mode, the optional Algorithm,
        /// PSK, Dot1X and Extension.
        /// </summary>
        private void Write77_Dot11SecurityConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Dot11SecurityConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"Dot11SecurityConfiguration", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute tempAttr1 = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(tempAttr1)), o);
                }
            }
            WriteElementString(@"Mode", @"http://www.onvif.org/ver10/schema", Write72_Dot11SecurityMode(((Ion.Services.Web.OnVif.Common.Dot11SecurityMode)(o.@Mode))));
            // Algorithm is a value type paired with an AlgorithmSpecified flag. When the flag is
            // false, the element is left out even though Algorithm still holds some value, such as
            // its default.
            if (((bool)(o.@AlgorithmSpecified))) {
                WriteElementString(@"Algorithm", @"http://www.onvif.org/ver10/schema", Write73_Dot11Cipher(((Ion.Services.Web.OnVif.Common.Dot11Cipher)(o.@Algorithm))));
            }
            // PSK follows the same rule as the other object children: a null PSK means no PSK
            // element.
            Write75_Dot11PSKSet(@"PSK", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Dot11PSKSet)(o.@PSK)), false, false);
            // Dot1X is written as plain escaped text.
            WriteElementString(@"Dot1X", @"http://www.onvif.org/ver10/schema", ((string)(o.@Dot1X)));
            // Write76_Item handles the security extension type.
            Write76_Item(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension)(o.@Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a Dot11SecurityConfigurationExtension, which has no typed fields: extra
        /// attributes, then every pass-through element from Any.
        /// </summary>
        private void Write76_Item(string n, string ns, Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Dot11SecurityConfigurationExtension))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"Dot11SecurityConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute tempAttr1 = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(tempAttr1)), o);
                }
            }
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.@Any));
            if ((a1 != null)) {
                for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                    if (((a1[ia1] != null) 
                                || (a1[ia1] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a1[ia1])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a1[ia1]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a pre-shared key set: extra attributes, the binary Key as hex, the Passphrase as
        /// text, then an optional extension.
        /// </summary>
        private void Write75_Dot11PSKSet(string n, string ns, Ion.Services.Web.OnVif.Common.Dot11PSKSet o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Dot11PSKSet))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"Dot11PSKSet", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute tempAttr1 = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(tempAttr1)), o);
                }
            }
            // Key bytes are hex-encoded in the same way as the SSID, two characters per byte, so a
            // 32-byte key becomes 64 hex characters.
            WriteElementStringRaw(@"Key", @"http://www.onvif.org/ver10/schema", FromByteArrayHex(((byte[])(o.@Key))));
            // Passphrase is written as escaped text, independently of Key; nothing here stops both
            // from appearing in the same element.
            WriteElementString(@"Passphrase", @"http://www.onvif.org/ver10/schema", ((string)(o.@Passphrase)));
            Write74_Dot11PSKSetExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension)(o.@Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes only the pass-through elements of a PSK set extension.
        /// </summary>
        private void Write74_Dot11PSKSetExtension(string n, string ns, Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Dot11PSKSetExtension))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"Dot11PSKSetExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.@Any));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps the cipher enum to its wire text; each of the four members is written under its own
        /// name.
        /// </summary>
        private string Write73_Dot11Cipher(Ion.Services.Web.OnVif.Common.Dot11Cipher v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.Dot11Cipher.@CCMP:
                    s = @"CCMP";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11Cipher.@TKIP:
                    s = @"TKIP";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11Cipher.@Any:
                    s = @"Any";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11Cipher.@Extended:
                    s = @"Extended";
                    break;
                default:
                    // A value that matches no member, for example one cast from an arbitrary
                    // integer, throws. Its numeric value is widened to long and formatted with the
                    // invariant culture, so the exception text does not depend on the thread's
                    // culture.
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11Cipher");
            }
            return s;
        }
        
        /// <summary>
        /// Maps the security mode to its wire text; all five members keep their own names, and
        /// undefined values throw in the same way as in the cipher mapper.
        /// </summary>
        private string Write72_Dot11SecurityMode(Ion.Services.Web.OnVif.Common.Dot11SecurityMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.Dot11SecurityMode.@None:
                    s = @"None";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11SecurityMode.@WEP:
                    s = @"WEP";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11SecurityMode.@PSK:
                    s = @"PSK";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11SecurityMode.@Dot1X:
                    s = @"Dot1X";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11SecurityMode.@Extended:
                    s = @"Extended";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11SecurityMode");
            }
            return s;
        }
        
        /// <summary>
        /// Maps station mode to wire text. Adhoc is the only member in this class whose text
        /// differs from its name, since it is written as "Ad-hoc" with a hyphen; renaming the enum
        /// member does not change the output, but editing this string does.
        /// </summary>
        private string Write71_Dot11StationMode(Ion.Services.Web.OnVif.Common.Dot11StationMode v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.Dot11StationMode.@Adhoc:
                    s = @"Ad-hoc";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11StationMode.@Infrastructure:
                    s = @"Infrastructure";
                    break;
                case Ion.Services.Web.OnVif.Common.Dot11StationMode.@Extended:
                    s = @"Extended";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Dot11StationMode");
            }
            return s;
        }
        
        /// <summary>
        /// Writes a wired configuration, which carries no typed fields here: extra attributes, then
        /// the pass-through elements from Any.
        /// </summary>
        private void Write70_Dot3Configuration(string n, string ns, Ion.Services.Web.OnVif.Common.Dot3Configuration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.Dot3Configuration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"Dot3Configuration", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute tempAttr1 = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(tempAttr1)), o);
                }
            }
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.@Any));
            if ((a1 != null)) {
                for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                    if (((a1[ia1] != null) 
                                || (a1[ia1] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a1[ia1])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a1[ia1]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the IPv6 part of an interface: the always-present Enabled flag, then the Config
        /// element when Config is not null.
        /// </summary>
        private void Write69_IPv6NetworkInterface(string n, string ns, Ion.Services.Web.OnVif.Common.IPv6NetworkInterface o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.IPv6NetworkInterface))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"IPv6NetworkInterface", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"Enabled", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.@Enabled))));
            Write68_IPv6Configuration(@"Config", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IPv6Configuration)(o.@Config)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the IPv6 configuration: extra attributes, the optional AcceptRouterAdvert, the
        /// DHCP mode, four address lists and an extension, in that order.
        /// </summary>
        private void Write68_IPv6Configuration(string n, string ns, Ion.Services.Web.OnVif.Common.IPv6Configuration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.IPv6Configuration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"IPv6Configuration", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute tempAttr1 = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(tempAttr1)), o);
                }
            }
            // AcceptRouterAdvert is a bool, which cannot be null, so the Specified flag decides
            // whether it appears; the element is written only when the flag is true.
            if (((bool)(o.@AcceptRouterAdvertSpecified))) {
                WriteElementStringRaw(@"AcceptRouterAdvert", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.@AcceptRouterAdvert))));
            }
            // DHCP here is an enum, not the bool used in IPv4Configuration. It is always written,
            // using the text from Write65_IPv6DHCPConfiguration.
            WriteElementString(@"DHCP", @"http://www.onvif.org/ver10/schema", Write65_IPv6DHCPConfiguration(((Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration)(o.@DHCP))));
            // Manual, LinkLocal, FromDHCP and FromRA are arrays of the same address type and share
            // Write66_PrefixedIPv6Address; only the element name differs. Each list is written in
            // full before the next, so two Manual entries and one FromRA entry give Manual,
            // Manual, FromRA.
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[] a1 = ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])(o.@Manual));
            if ((a1 != null)) {
                for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                    Write66_PrefixedIPv6Address(@"Manual", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address)(a1[ia1])), false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[] a2 = ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])(o.@LinkLocal));
            if ((a2 != null)) {
                for (int ia2 = 0; (ia2 < a2.Length); ia2++) {
                    Write66_PrefixedIPv6Address(@"LinkLocal", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address)(a2[ia2])), false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[] a3 = ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])(o.@FromDHCP));
            if ((a3 != null)) {
                for (int ia3 = 0; (ia3 < a3.Length); ia3++) {
                    Write66_PrefixedIPv6Address(@"FromDHCP", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address)(a3[ia3])), false, false);
                }
            }
            Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[] a4 = ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address[])(o.@FromRA));
            if ((a4 != null)) {
                for (int ia4 = 0; (ia4 < a4.Length); ia4++) {
                    Write66_PrefixedIPv6Address(@"FromRA", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PrefixedIPv6Address)(a4[ia4])), false, false);
                }
            }
            Write67_IPv6ConfigurationExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IPv6ConfigurationExtension)(o.@Extension)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes only the pass-through elements of the IPv6 configuration extension.
        /// </summary>
        private void Write67_IPv6ConfigurationExtension(string n, string ns, Ion.Services.Web.OnVif.Common.IPv6ConfigurationExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.IPv6ConfigurationExtension))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"IPv6ConfigurationExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])(o.@Any));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    if (((a[ia] != null) 
                                || (a[ia] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a[ia])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one IPv6 address as Address text plus a PrefixLength number; an address with
        /// PrefixLength 64 yields a PrefixLength element holding "64".
        /// </summary>
        private void Write66_PrefixedIPv6Address(string n, string ns, Ion.Services.Web.OnVif.Common.PrefixedIPv6Address o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv6Address))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"PrefixedIPv6Address", @"http://www.onvif.org/ver10/schema");
            // Address is passed through as a string, with no parsing or validation here.
            WriteElementString(@"Address", @"http://www.onvif.org/ver10/schema", ((string)(o.@Address)));
            WriteElementStringRaw(@"PrefixLength", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.@PrefixLength))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps the IPv6 DHCP mode to wire text; the four members map to their own names, and any
        /// other value throws.
        /// </summary>
        private string Write65_IPv6DHCPConfiguration(Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.@Auto:
                    s = @"Auto";
                    break;
                case Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.@Stateful:
                    s = @"Stateful";
                    break;
                case Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.@Stateless:
                    s = @"Stateless";
                    break;
                case Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration.@Off:
                    s = @"Off";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.IPv6DHCPConfiguration");
            }
            return s;
        }
        
        /// <summary>
        /// Writes the IPv4 part of an interface: Enabled, then Config when it is not null,
        /// mirroring Write69_IPv6NetworkInterface.
        /// </summary>
        private void Write64_IPv4NetworkInterface(string n, string ns, Ion.Services.Web.OnVif.Common.IPv4NetworkInterface o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.IPv4NetworkInterface))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"IPv4NetworkInterface", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"Enabled", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.@Enabled))));
            Write63_IPv4Configuration(@"Config", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.IPv4Configuration)(o.@Config)), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the IPv4 configuration: extra attributes, the Manual list, the single LinkLocal
        /// and FromDHCP addresses, the DHCP flag and then the pass-through elements.
        /// </summary>
        private void Write63_IPv4Configuration(string n, string ns, Ion.Services.Web.OnVif.Common.IPv4Configuration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.IPv4Configuration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"IPv4Configuration", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.@AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute tempAttr1 = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(tempAttr1)), o);
                }
            }
            // Unlike in the IPv6 configuration, only Manual is a list here; each entry becomes its
            // own Manual element.
            Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[] a1 = ((Ion.Services.Web.OnVif.Common.PrefixedIPv4Address[])(o.@Manual));
            if ((a1 != null)) {
                for (int ia1 = 0; (ia1 < a1.Length); ia1++) {
                    Write62_PrefixedIPv4Address(@"Manual", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PrefixedIPv4Address)(a1[ia1])), false, false);
                }
            }
            // LinkLocal and FromDHCP are single objects, each written at most once and skipped
            // when null.
            Write62_PrefixedIPv4Address(@"LinkLocal", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PrefixedIPv4Address)(o.@LinkLocal)), false, false);
            Write62_PrefixedIPv4Address(@"FromDHCP", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.PrefixedIPv4Address)(o.@FromDHCP)), false, false);
            // DHCP is a plain bool and always written, so false becomes "false".
            WriteElementStringRaw(@"DHCP", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.@DHCP))));
            // Pass-through elements come last here, after the typed children, whereas the
            // interface extension writer puts them first.
            System.Xml.XmlElement[] a2 = ((System.Xml.XmlElement[])(o.@Any));
            if ((a2 != null)) {
                for (int ia2 = 0; (ia2 < a2.Length); ia2++) {
                    if (((a2[ia2] != null) 
                                || (a2[ia2] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a2[ia2])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a2[ia2]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one IPv4 address and its prefix length; for a prefix length of 24, the
        /// PrefixLength element holds "24".
        /// </summary>
        private void Write62_PrefixedIPv4Address(string n, string ns, Ion.Services.Web.OnVif.Common.PrefixedIPv4Address o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.PrefixedIPv4Address))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"PrefixedIPv4Address", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"Address", @"http://www.onvif.org/ver10/schema", ((string)(o.@Address)));
            WriteElementStringRaw(@"PrefixLength", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.@PrefixLength))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes link settings: AdminSettings and OperSettings, both through Write60_Item, then
        /// InterfaceType as a decimal number.
        /// </summary>
        private void Write61_NetworkInterfaceLink(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkInterfaceLink o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.NetworkInterfaceLink))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"NetworkInterfaceLink", @"http://www.onvif.org/ver10/schema");
            // One writer serves both settings because they share the
            // NetworkInterfaceConnectionSetting type; only the element name tells them apart in
            // the output.
            Write60_Item(@"AdminSettings", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting)(o.@AdminSettings)), false, false);
            Write60_Item(@"OperSettings", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting)(o.@OperSettings)), false, false);
            WriteElementStringRaw(@"InterfaceType", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.@InterfaceType))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one connection setting as AutoNegotiation, Speed and Duplex, all three always
        /// present.
        /// </summary>
        private void Write60_Item(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.NetworkInterfaceConnectionSetting))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"NetworkInterfaceConnectionSetting", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"AutoNegotiation", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.@AutoNegotiation))));
            // Speed is cast to int and written as a plain decimal number, so 100 becomes "100"; no
            // unit is added.
            WriteElementStringRaw(@"Speed", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.@Speed))));
            // The Duplex text comes from Write59_Duplex, which throws for a value other than Full
            // or Half.
            WriteElementString(@"Duplex", @"http://www.onvif.org/ver10/schema", Write59_Duplex(((Ion.Services.Web.OnVif.Common.Duplex)(o.@Duplex))));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps Duplex to "Full" or "Half"; any other value, such as one cast from an unrelated
        /// integer, raises the invalid-enum exception from the base class.
        /// </summary>
        private string Write59_Duplex(Ion.Services.Web.OnVif.Common.Duplex v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.Duplex.@Full:
                    s = @"Full";
                    break;
                case Ion.Services.Web.OnVif.Common.Duplex.@Half:
                    s = @"Half";
                    break;
                default:
                    throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), "Ion.Services.Web.OnVif.Common.Duplex");
            }
            return s;
        }
        
        /// <summary>
        /// Writes interface info: Name and HwAddress as text, and MTU only when MTUSpecified is
        /// true.
        /// </summary>
        private void Write58_NetworkInterfaceInfo(string n, string ns, Ion.Services.Web.OnVif.Common.NetworkInterfaceInfo o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Common.NetworkInterfaceInfo))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) WriteXsiType(@"NetworkInterfaceInfo", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.@Name)));
            WriteElementString(@"HwAddress", @"http://www.onvif.org/ver10/schema", ((string)(o.@HwAddress)));
            // MTU is a value type, so the Specified flag decides whether it appears; MTU 1500 with
            // the flag false writes no MTU element at all.
            if (((bool)(o.@MTUSpecified))) {
                WriteElementStringRaw(@"MTU", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.@MTU))));
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Required override of the abstract base member; this writer registers no callbacks, so
        /// the body is empty.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
