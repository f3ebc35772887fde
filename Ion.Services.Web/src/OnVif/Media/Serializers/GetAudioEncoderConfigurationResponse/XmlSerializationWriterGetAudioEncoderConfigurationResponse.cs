/*
 * Turns a GetAudioEncoderConfigurationResponse object into XML in the media WSDL namespace.
 * Write75_Item is the public entry. It starts the document and hands the object to Write74_Item,
 * which writes the single Configuration through Write73_AudioEncoderConfiguration. That method
 * writes Multicast through Write4_MulticastConfiguration, which writes its Address through
 * Write3_IPAddress. Each nested writer opens its element, writes attributes before any child
 * element and closes the element, so the calls build the tree depth-first. Enum members become
 * their text names through the Write2_IPType and Write72_AudioEncoding switches, which throw on
 * values outside the listed members.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioEncoderConfigurationResponse {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterGetAudioEncoderConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null object still produces a document: an empty GetAudioEncoderConfigurationResponse
        /// element in the media namespace, not an xsi:nil element.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetAudioEncoderConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            Write74_Item(@"GetAudioEncoderConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl", ((Web.OnVif.Media.GetAudioEncoderConfigurationResponse)(o)), false, false);
        }
        
        /// <summary>
        /// Both callers pass isNullable false. In that case a null object writes nothing at all.
        /// </summary>
        private void Write74_Item(string n, string ns, Web.OnVif.Media.GetAudioEncoderConfigurationResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false, only the exact class is accepted. An instance of a derived
            // class throws here instead of being written without its xsi:type.
            if (!needType && ((object)(o.GetType()) != (object)(typeof(Media.GetAudioEncoderConfigurationResponse)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // Configuration is passed with isNullable false, so a null Configuration leaves the
            // response element with no child.
            Write73_AudioEncoderConfiguration(@"Configuration", @"http://www.onvif.org/ver10/media/wsdl", ((Web.OnVif.Common.AudioEncoderConfiguration)(o.Configuration)), false, false);
            WriteEndElement(((object)(o)));
        }
        
        private void Write73_AudioEncoderConfiguration(string n, string ns, Web.OnVif.Common.AudioEncoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The check uses exact type identity, so the same derived-class rule as in
            // Write74_Item applies to the configuration.
            if (!needType && ((object)(o.GetType()) != (object)(typeof(Common.AudioEncoderConfiguration)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType(@"AudioEncoderConfiguration", @"http://www.onvif.org/ver10/schema");
            // WriteAttribute skips a null value, so a configuration without a token gets no token
            // attribute.
            WriteAttribute(@"token", @"", ((Common.AudioEncoderConfiguration)(o)).token);
            // Extra attributes kept in AnyAttr must come here, after token and before the first
            // child element, because attributes cannot follow element content.
            System.Xml.XmlAttribute[] a_4 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_4 != null)) {
                for (int ia_4 = 0; (ia_4 < a_4.Length); ia_4++) {
                    System.Xml.XmlAttribute a = ((System.Xml.XmlAttribute)(a_4[ia_4]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(a)), ((object)(o)));
                }
            }
            // Child elements are always written in this fixed order. A null Name or SessionTimeout
            // produces no element, but the three integers are always written. For example, a
            // UseCount of 3 becomes <UseCount>3</UseCount>.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((Common.AudioEncoderConfiguration)(o)).Name);
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((System.Int32)(((Common.AudioEncoderConfiguration)(o)).UseCount))));
            // Encoding goes through Write72_AudioEncoding, so an undefined enum value throws
            // before the element is written.
            WriteElementString(@"Encoding", @"http://www.onvif.org/ver10/schema", Write72_AudioEncoding(((Common.AudioEncoderConfiguration)(o)).Encoding));
            WriteElementStringRaw(@"Bitrate", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((System.Int32)(((Common.AudioEncoderConfiguration)(o)).Bitrate))));
            WriteElementStringRaw(@"SampleRate", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((System.Int32)(((Common.AudioEncoderConfiguration)(o)).SampleRate))));
            // A null Multicast is skipped because isNullable is false, and Encoding and the
            // integers stay in place.
            Write4_MulticastConfiguration(@"Multicast", @"http://www.onvif.org/ver10/schema", ((Web.OnVif.Common.MulticastConfiguration)(((Common.AudioEncoderConfiguration)(o)).Multicast)), false, false);
            WriteElementString(@"SessionTimeout", @"http://www.onvif.org/ver10/schema", o.SessionTimeout);
            // Elements held in Any are written last, after every named child. Null entries are
            // skipped, and any entry that is not an element throws.
            System.Xml.XmlElement[] a_0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    if ((a_0[ia_0] == null)) continue;
                    if (!((a_0[ia_0] is System.Xml.XmlElement) 
                                || (a_0[ia_0].NodeType == System.Xml.XmlNodeType.Element))) throw CreateInvalidAnyTypeException(a_0[ia_0]);
                    WriteElementLiteral(((System.Xml.XmlNode)(a_0[ia_0])), @"", null, false, true);
                }
            }
            WriteEndElement(((object)(o)));
        }
        
        private void Write4_MulticastConfiguration(string n, string ns, Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && ((object)(o.GetType()) != (object)(typeof(Common.MulticastConfiguration)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, ((object)(o)), false, null);
            // Extra attributes from AnyAttr are written before Address, because attributes cannot
            // follow child elements.
            if (needType) WriteXsiType(@"MulticastConfiguration", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a_4 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_4 != null)) {
                for (int ia_4 = 0; (ia_4 < a_4.Length); ia_4++) {
                    System.Xml.XmlAttribute a = ((System.Xml.XmlAttribute)(a_4[ia_4]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(a)), ((object)(o)));
                }
            }
            Write3_IPAddress(@"Address", @"http://www.onvif.org/ver10/schema", ((Web.OnVif.Common.IPAddress)(((Common.MulticastConfiguration)(o)).Address)), false, false);
            WriteElementStringRaw(@"Port", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((System.Int32)(((Common.MulticastConfiguration)(o)).Port))));
            WriteElementStringRaw(@"TTL", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((System.Int32)(((Common.MulticastConfiguration)(o)).TTL))));
            // XmlConvert writes the boolean in lowercase, so AutoStart true becomes
            // <AutoStart>true</AutoStart>.
            WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((System.Boolean)(((Common.MulticastConfiguration)(o)).AutoStart))));
            System.Xml.XmlElement[] a_0 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_0 != null)) {
                for (int ia_0 = 0; (ia_0 < a_0.Length); ia_0++) {
                    if ((a_0[ia_0] == null)) continue;
                    if (!((a_0[ia_0] is System.Xml.XmlElement) 
                                || (a_0[ia_0].NodeType == System.Xml.XmlNodeType.Element))) throw CreateInvalidAnyTypeException(a_0[ia_0]);
                    WriteElementLiteral(((System.Xml.XmlNode)(a_0[ia_0])), @"", null, false, true);
                }
            }
            WriteEndElement(((object)(o)));
        }
        
        private void Write3_IPAddress(string n, string ns, Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && ((object)(o.GetType()) != (object)(typeof(Common.IPAddress)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, ((object)(o)), false, null);
            if (needType) WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            // Type is an enum and is always written. A null IPv4Address or IPv6Address leaves that
            // element out, so an IPv4 entry usually has no IPv6Address element.
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", Write2_IPType(((Common.IPAddress)(o)).Type));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", o.IPv4Address);
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", o.IPv6Address);
            WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// Maps an IPType to its schema text. An undefined value, such as 5 cast to IPType, throws
        /// with "5" as the reported value, formatted with the invariant culture.
        /// </summary>
        private string Write2_IPType(Common.IPType v) {
            string s = null;
            switch (v) {
                case Common.IPType.IPv4: s = @"IPv4"; break;
                case Common.IPType.IPv6: s = @"IPv6"; break;
                default:
                    throw CreateInvalidEnumValueException(((System.Int64)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        /// <summary>
        /// Maps an AudioEncoding to one of three names. For example, G726 becomes "G726", and any
        /// value outside G711, G726 and AAC throws with its numeric text.
        /// </summary>
        private string Write72_AudioEncoding(Common.AudioEncoding v) {
            string s = null;
            switch (v) {
                case Common.AudioEncoding.G711: s = @"G711"; break;
                case Common.AudioEncoding.G726: s = @"G726"; break;
                case Common.AudioEncoding.AAC: s = @"AAC"; break;
                default:
                    throw CreateInvalidEnumValueException(((System.Int64)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.AudioEncoding");
            }
            return s;
        }
        
        /// <summary>
        /// Registers nothing, because every type here is written by the methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
