/*
 * Turns a SetAudioEncoderConfiguration request object into XML through the XmlSerializationWriter
 * base class. The public Write76 method starts the document and passes the object to Write75,
 * which writes the wrapper element and hands its Configuration to Write74. Write74 in turn calls
 * Write5 for the multicast settings, and Write5 calls Write4 for the address. Write73 and Write3
 * turn enum values into their text names. Each element writer does nothing on null when the
 * element is not nullable, which is every call shown, and it throws on a subclass instead of
 * writing an xsi:type. The order of the calls inside each writer fixes the order of the child
 * elements in the output.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.SetAudioEncoderConfiguration {
    using System.Xml.Serialization;
    
    
    #pragma warning disable 1591

    public class XmlSerializationWriterSetAudioEncoderConfiguration : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// A null argument produces an empty root tag, not an xsi:nil one. Any other object is cast
        /// to the request type, so an unrelated type throws InvalidCastException here.
        /// </summary>
        public void Write76_SetAudioEncoderConfiguration(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"SetAudioEncoderConfiguration", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Marks the next element as the top-level one before it is started.
            TopLevelElement();
            // isNullable and needType are both false, so the root gets neither xsi:nil nor
            // xsi:type and must be exactly the request type.
            Write75_SetAudioEncoderConfiguration(@"SetAudioEncoderConfiguration", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration)(o)), false, false);
        }

        void Write75_SetAudioEncoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // needType is false at every call shown, so an instance of a derived class would be
            // written without the xsi:type needed to read it back; it is rejected with an
            // exception instead. The object cast makes this a plain reference comparison of the
            // Type objects.
            if (!needType && ((object)(o.GetType()) != typeof(Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // isNullable is false, so a null Configuration leaves out the Configuration element
            // completely instead of writing a nil marker.
            Write74_AudioEncoderConfiguration(@"Configuration", @"http://www.onvif.org/ver10/media/wsdl", o.Configuration, false, false);
            {
                // Value-type members are written raw through XmlConvert, so the bool comes out as
                // lowercase true or false, which XML Schema accepts.
                WriteElementStringRaw(@"ForcePersistence", @"http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString(((bool)(o.ForcePersistence))));
            }
            WriteEndElement(o);
        }

        void Write74_AudioEncoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && ((object)(o.GetType()) != typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioEncoderConfiguration", @"http://www.onvif.org/ver10/schema");
            // Attributes must be written before any child element, so token and the preserved
            // extra attributes come straight after the start tag. token is written with no
            // namespace.
            WriteAttribute(@"token", @"", ((string)(o.token)));
            // AnyAttr holds extra attributes kept from earlier input; each one is copied onto this
            // element as it stands, and a null array adds nothing.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(ai)), ((object)(o)));
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            {
                WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            }
            // Encoding is emitted as the name that Write73 returns; an undefined numeric value
            // throws before the Encoding element is started.
            WriteElementString(@"Encoding", @"http://www.onvif.org/ver10/schema", Write73_AudioEncoding(o.Encoding));
            {
                WriteElementStringRaw(@"Bitrate", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Bitrate))));
            }
            {
                WriteElementStringRaw(@"SampleRate", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.SampleRate))));
            }
            // Multicast is nested through Write5; a null value leaves out the element, because
            // isNullable is false.
            Write5_MulticastConfiguration(@"Multicast", @"http://www.onvif.org/ver10/schema", o.Multicast, false, false);
            WriteElementString(@"SessionTimeout", @"http://www.onvif.org/ver10/schema", o.SessionTimeout);
            // Any holds extra child elements. They are written after every known child, so they
            // always come last, each written as a literal node.
            System.Xml.XmlElement[] any8 = ((System.Xml.XmlElement[])(o.Any));
            if ((any8 != null)) {
                for (int ii8 = 0; (ii8 < any8.Length); ii8++) {
                    if (((any8[ii8] != null) 
                                || (any8[ii8] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(any8[ii8])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(any8[ii8]);
                    }
                }
            }
            // Closes the Configuration element that was opened at the start of this method.
            WriteEndElement(o);
        }

        void Write5_MulticastConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && ((object)(o.GetType()) != typeof(Ion.Services.Web.OnVif.Common.MulticastConfiguration))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MulticastConfiguration", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute ai = ((System.Xml.XmlAttribute)(a[ia]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(ai)), ((object)(o)));
                }
            }
            // The address is nested through Write4 and is left out when it is null.
            Write4_IPAddress(@"Address", @"http://www.onvif.org/ver10/schema", o.Address, false, false);
            {
                // Port, TTL and AutoStart are value types, so they are always written, even when
                // they hold their default values.
                WriteElementStringRaw(@"Port", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.Port))));
            }
            {
                WriteElementStringRaw(@"TTL", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.TTL))));
            }
            {
                WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)(o.AutoStart))));
            }
            System.Xml.XmlElement[] any5 = ((System.Xml.XmlElement[])(o.Any));
            if ((any5 != null)) {
                for (int ii5 = 0; (ii5 < any5.Length); ii5++) {
                    if (((any5[ii5] != null) 
                                || (any5[ii5] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(any5[ii5])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(any5[ii5]);
                    }
                }
            }
            WriteEndElement(o);
        }

        void Write4_IPAddress(string n, string ns, Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && ((object)(o.GetType()) != typeof(Ion.Services.Web.OnVif.Common.IPAddress))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            // Type goes through Write3, so only the two defined IPType members can be written; the
            // two address strings follow in a fixed order.
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", Write3_IPType(o.Type));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", o.IPv4Address);
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", o.IPv6Address);
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps IPType to its text form, so IPType.IPv6 becomes "IPv6". A value cast from an
        /// undefined integer such as 7 throws, and the exception reports "7", formatted with the
        /// invariant culture.
        /// </summary>
        string Write3_IPType(Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case Ion.Services.Web.OnVif.Common.IPType.IPv4: s = @"IPv4"; break;
                case Ion.Services.Web.OnVif.Common.IPType.IPv6: s = @"IPv6"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }

        /// <summary>
        /// Works the same way for AudioEncoding: G711, G726 and AAC map to the same text, and any
        /// other value throws with its number in the message.
        /// </summary>
        string Write73_AudioEncoding(Ion.Services.Web.OnVif.Common.AudioEncoding v) {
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
        /// The base class requires this override; no callbacks are registered.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }

    #pragma warning restore 1591
}
