/*
 * Writes a SetAudioEncoderConfiguration request as ONVIF Media2 XML, going down one element level
 * per method. Write84 opens the document and passes the request to Write83, which writes the
 * wrapper element and hands its Configuration to Write82. Write82 writes the encoder's token,
 * extra attributes and child elements, and calls Write4 for the multicast block. Write4 calls
 * Write3 for the address, whose Type enum becomes text through Write2_IPType. Write83, Write82,
 * Write4 and Write3 all follow the same steps: handle null, check the exact type unless needType
 * is set, write the start tag and optional xsi:type, write the content, then close the element.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.SetAudioEncoderConfiguration {
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Text;
    using System.Xml.Serialization.Advanced;
    using System;
    
    
    public class XmlSerializationWriterSetAudioEncoderConfiguration : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null request still produces a document containing one empty
        /// SetAudioEncoderConfiguration element in the Media2 namespace. Otherwise TopLevelElement
        /// flags the next element as top-level before Write83 runs. The cast throws
        /// InvalidCastException if o is some other type.
        /// </summary>
        public void Write84_SetAudioEncoderConfiguration(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"SetAudioEncoderConfiguration", @"http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            TopLevelElement();
            // Both flags are false, so a null cannot reach this point as a nil tag, and a subclass
            // of the request type is rejected rather than tagged with xsi:type.
            Write83_SetAudioEncoderConfiguration(@"SetAudioEncoderConfiguration", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration)(o)), false, false);
        }
        
        private void Write83_SetAudioEncoderConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration o, bool isNullable, bool needType) {
            // With isNullable false a null writes nothing at all; only when isNullable is true is
            // a nil element emitted in its place.
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
            }
            // Configuration is passed with isNullable false, so a null Configuration leaves the
            // Configuration element out rather than writing a nil marker.
            Write82_AudioEncoder2Configuration(@"Configuration", @"http://www.onvif.org/ver20/media/wsdl", o.Configuration, false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an AudioEncoder2Configuration whose child elements use the ver10 schema
        /// namespace, even though its element name n comes from the caller's namespace.
        /// </summary>
        private void Write82_AudioEncoder2Configuration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"AudioEncoder2Configuration", @"http://www.onvif.org/ver10/schema");
            }
            // The token attribute is unqualified; any extra attributes kept in AnyAttr are copied
            // after it onto the same element.
            WriteAttribute(@"token", @"", ((string)(o.token)));
            global::System.Xml.XmlAttribute[] a4 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a4 != null)) {
                for (int ia = 0; (ia < a4.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(a4[ia]));
                    WriteXmlAttribute(((global::System.Xml.XmlNode)(attr)), o);
                }
            }
            // Children go out in the fixed schema sequence Name, UseCount, Encoding, Multicast,
            // Bitrate, SampleRate, then extensions, so reordering these calls changes the
            // document. Integers pass through XmlConvert, so a Bitrate of 64 is written as "64"
            // whatever the current culture.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            WriteElementString(@"Encoding", @"http://www.onvif.org/ver10/schema", ((string)(o.Encoding)));
            Write4_MulticastConfiguration(@"Multicast", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)(o.Multicast)), false, false);
            WriteElementStringRaw(@"Bitrate", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Bitrate))));
            WriteElementStringRaw(@"SampleRate", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.SampleRate))));
            // Extension elements held in Any are copied verbatim after the known children; null
            // entries in the array are skipped without writing anything.
            global::System.Xml.XmlElement[] a17 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a17 != null)) {
                for (int ia = 0; (ia < a17.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlElement elem = ((global::System.Xml.XmlElement)(a17[ia]));
                    if ((elem != null)) {
                        WriteElementLiteral(((global::System.Xml.XmlNode)(elem)), "", null, false, true);
                    }
                    else if ((elem == null)) {
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the multicast settings; reached from Write82 with both flags false, so a null
        /// Multicast is simply omitted.
        /// </summary>
        private void Write4_MulticastConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MulticastConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"MulticastConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            global::System.Xml.XmlAttribute[] a18 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a18 != null)) {
                for (int ia = 0; (ia < a18.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(a18[ia]));
                    WriteXmlAttribute(((global::System.Xml.XmlNode)(attr)), o);
                }
            }
            // Address is delegated to Write3, then Port and TTL are written as invariant integers
            // and AutoStart as XmlConvert's "true" or "false".
            Write3_IPAddress(@"Address", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPAddress)(o.Address)), false, false);
            WriteElementStringRaw(@"Port", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Port))));
            WriteElementStringRaw(@"TTL", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.TTL))));
            WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            // As in Write82, extension elements follow the known children in array order, and null
            // slots are passed over.
            global::System.Xml.XmlElement[] a26 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a26 != null)) {
                for (int ia = 0; (ia < a26.Length); ia = (ia + 1)) {
                    global::System.Xml.XmlElement elem = ((global::System.Xml.XmlElement)(a26[ia]));
                    if ((elem != null)) {
                        WriteElementLiteral(((global::System.Xml.XmlNode)(elem)), "", null, false, true);
                    }
                    else if ((elem == null)) {
                    }
                    else {
                        throw CreateInvalidAnyTypeException(elem);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an IP address as Type, IPv4Address and IPv6Address children in that order.
        /// </summary>
        private void Write3_IPAddress(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                if ((o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IPAddress))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            }
            // Write2_IPType throws for any value other than IPv4 or IPv6, so an out-of-range Type
            // aborts the whole request after earlier elements have been written.
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", Write2_IPType(((global::Ion.Services.Web.OnVif.Common.IPType)(o.Type))));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", ((string)(o.IPv4Address)));
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", ((string)(o.IPv6Address)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps the enum to its schema text, e.g. IPType.IPv6 gives "IPv6". An undefined value such
        /// as (IPType)7 falls to default, and its number is formatted invariantly as "7" in the
        /// exception.
        /// </summary>
        private string Write2_IPType(global::Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv4: s = @"IPv4"; break;
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv6: s = @"IPv6"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Media2.IPType");
            }
            return s;
        }
        
        /// <summary>
        /// Nothing is registered here; the empty body only satisfies the base class's abstract
        /// member.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
