/*
 * Writes a GetAudioEncoderConfigurationsResponse object out as XML in the ONVIF media namespace.
 * Write75_Item is the entry point. It starts the document and writes an empty root for null;
 * otherwise it hands the object to Write74_Item, which writes one Configurations element per array
 * entry. Each configuration goes through Write73_AudioEncoderConfiguration, which calls
 * Write4_MulticastConfiguration, and that in turn calls Write3_IPAddress. Write2_IPType and
 * Write72_AudioEncoding turn enum values into text. Each method opens its element, writes
 * attributes, then child elements in a fixed order, then closes it, so the call order fixes the
 * element order in the output.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioEncoderConfigurationsResponse {
    using Ion.Services.Web.OnVif.Media;
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Common;
    
    
    /// <summary>
    /// Holds no fields of its own. All output goes through the XmlWriter kept by the
    /// XmlSerializationWriter base class.
    /// </summary>
    public class XmlSerializationWriterGetAudioEncoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Takes the response as a plain object. The cast in the last step throws
        /// InvalidCastException if an object of another type is passed.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            // A null argument yields an empty root element, not a nil-marked one, so a reader sees
            // a response with no Configurations.
            if ((o == null)) {
                WriteEmptyTag(@"GetAudioEncoderConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Comes before the Write74_Item call so that the base writer treats the element opened
            // next as the document's root.
            TopLevelElement();
            // isNullable and needType are both false here, so the exact-type check in Write74_Item
            // applies to the root object.
            Write74_Item(@"GetAudioEncoderConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationsResponse)(o)), false, false);
        }
        
        void Write74_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false, only the exact class is accepted. An instance of a derived
            // class throws instead of being written with an xsi:type.
            if ((!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationsResponse))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // Each entry becomes a sibling Configurations element directly inside the response,
            // with no wrapper element. For example, an array of 2 gives two Configurations
            // children, and a null or empty array gives none.
            Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration[] a = ((Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration[])(o.Configurations));
            if ((a != null)) {
                for (int ia = 0; ia < a.Length; ia++) {
                    // Entries are passed with isNullable false, so a null entry writes nothing and
                    // simply drops out of the list.
                    Write73_AudioEncoderConfiguration(@"Configurations", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration)(a[ia])), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        void Write73_AudioEncoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioEncoderConfiguration", @"http://www.onvif.org/ver10/schema");
            // The token attribute is unqualified (empty namespace) and must be written while the
            // start tag is still open, before any child element.
            WriteAttribute(@"token", @"", ((string)(o.token)));
            // Extra attributes held in AnyAttr are copied onto the same start tag, after token.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; ia < a.Length; ia++) {
                    System.Xml.XmlAttribute val = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(val)), ((object)(o)));
                }
            }
            // The child writes below run in a fixed sequence, and that sequence is the element
            // order in the output. Moving a line moves its element.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // Written raw because XmlConvert.ToString of an int gives invariant digits that need
            // no escaping. For example, 64000 becomes "64000" under any current culture.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            // Write72_AudioEncoding throws for any value outside the three it maps, so a bad enum
            // stops the write partway through this element.
            WriteElementString(@"Encoding", @"http://www.onvif.org/ver10/schema", Write72_AudioEncoding(((Ion.Services.Web.OnVif.Common.AudioEncoding)(o.Encoding))));
            WriteElementStringRaw(@"Bitrate", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Bitrate))));
            WriteElementStringRaw(@"SampleRate", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.SampleRate))));
            // isNullable is false, so a null Multicast writes no element at all.
            Write4_MulticastConfiguration(@"Multicast", @"http://www.onvif.org/ver10/schema", o.Multicast, false, false);
            WriteElementString(@"SessionTimeout", @"http://www.onvif.org/ver10/schema", ((string)(o.SessionTimeout)));
            // Any holds extra elements. They are written last, after all named children, each
            // copied as literal XML.
            System.Xml.XmlElement[] ab = ((System.Xml.XmlElement[])(o.Any));
            if ((ab != null)) {
                for (int ib = 0; ib < ab.Length; ib++) {
                    if (((ab[ib] != null) || (ab[ib] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(ab[ib])), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(ab[ib]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        void Write4_MulticastConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.MulticastConfiguration))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MulticastConfiguration", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; ia < a.Length; ia++) {
                    System.Xml.XmlAttribute val = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(val)), ((object)(o)));
                }
            }
            // Address is written as a nested element inside Multicast. A null Address writes
            // nothing.
            Write3_IPAddress(@"Address", @"http://www.onvif.org/ver10/schema", o.Address, false, false);
            WriteElementStringRaw(@"Port", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Port))));
            WriteElementStringRaw(@"TTL", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.TTL))));
            // XmlConvert writes a bool as lowercase "true" or "false".
            WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            System.Xml.XmlElement[] ab = ((System.Xml.XmlElement[])(o.Any));
            if ((ab != null)) {
                for (int ib = 0; ib < ab.Length; ib++) {
                    if (((ab[ib] != null) || (ab[ib] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(ab[ib])), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(ab[ib]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        void Write3_IPAddress(string n, string ns, Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.IPAddress))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            // Type is converted first, so an IPType value with no name throws before either
            // address element is written.
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", Write2_IPType(o.Type));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", ((string)(o.IPv4Address)));
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", ((string)(o.IPv6Address)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each named IPType member to its text. Any other numeric value, for example one made
        /// by casting an integer, throws with that number in invariant form.
        /// </summary>
        string Write2_IPType(Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.IPType.IPv4: s = @"IPv4"; break;
                case Ion.Services.Web.OnVif.Common.IPType.IPv6: s = @"IPv6"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        /// <summary>
        /// G711, G726 and AAC map to identical text. An undefined value throws, and its number is
        /// formatted with the invariant culture so the message reads the same on every machine.
        /// </summary>
        string Write72_AudioEncoding(Ion.Services.Web.OnVif.Common.AudioEncoding v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.AudioEncoding.G711: s = @"G711"; break;
                case Ion.Services.Web.OnVif.Common.AudioEncoding.G726: s = @"G726"; break;
                case Ion.Services.Web.OnVif.Common.AudioEncoding.AAC: s = @"AAC"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.AudioEncoding");
            }
            return s;
        }
        
        /// <summary>
        /// No callbacks are registered, so every type here is written only through the direct
        /// method calls above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
