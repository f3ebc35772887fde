/*
 * Serializes an ONVIF Media2 GetVideoEncoderConfigurationsResponse object into XML using the
 * helper methods of System.Xml.Serialization.XmlSerializationWriter. The public entry method
 * starts the document and hands the response down a chain of private writers, one per type. The
 * response writes each encoder configuration, each configuration writes its resolution, rate
 * control and multicast settings, and multicast writes its IP address, whose enum value is turned
 * into text by a small mapping method. Every object writer follows the same order: handle null,
 * check the exact runtime type, open the element, write attributes, write child elements in a
 * fixed order, then close.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationsResponse {
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Text;
    using System.Globalization;


    public class XmlSerializationWriterGetVideoEncoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Takes the response as a plain object. A null input does not throw: it produces an empty
        /// GetVideoEncoderConfigurationsResponse element in the Media2 wsdl namespace. Any other
        /// input is cast to the response type, so an object of an unrelated type fails with an
        /// InvalidCastException before anything beyond the document start is written.
        /// </summary>
        public void Write84_Item(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetVideoEncoderConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            // Prepares the base writer for the document's root element before it is written. The
            // root is then written with isNullable and needType both false, so it never carries
            // xsi:nil or xsi:type.
            TopLevelElement();
            Write83_Item(@"GetVideoEncoderConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse)o), false, false);
        }

        /// <summary>
        /// Writes one response element. When o is null and isNullable is false, nothing at all is
        /// written. Each array entry becomes its own Configurations element in the Media2
        /// namespace, in array order. For example, an array of three configurations gives three
        /// sibling Configurations elements. A null array gives an element with no children, and a
        /// null entry is skipped silently because the call passes isNullable as false.
        /// </summary>
        private void Write83_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // When no xsi:type is requested, only the exact declared type is accepted. A subclass
            // instance throws through CreateUnknownTypeException rather than being written without
            // its extra data.
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse)) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver20/media/wsdl");
            global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration[] a = (global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration[])((global::Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse)o).@Configurations;
            if (a != null) {
                for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration[])a).Length; ia++) {
                    Write82_VideoEncoder2Configuration(@"Configurations", @"http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration[])a)[ia], false, false);
                }
            }

            WriteEndElement(o);
        }

        /// <summary>
        /// The configuration element takes its name and namespace from the caller, which is the
        /// Media2 namespace here, while all of its child elements use the ver10 schema namespace.
        /// Attributes are written first because attributes can only be added while the start tag is
        /// still open. Once a child element is written, a later attribute would no longer belong to
        /// this element.
        /// </summary>
        private void Write82_VideoEncoder2Configuration(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoEncoder2Configuration", @"http://www.onvif.org/ver10/schema");
            // token and Profile are written on every call. GovLength is written only when
            // GovLengthSpecified is true. For example, GovLength 30 with the flag false produces
            // no GovLength attribute at all.
            WriteAttribute(@"token", @"", ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@token);
            if (((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@GovLengthSpecified) {
                // XmlConvert formats the number culture-invariantly, so 30 becomes "30" whatever
                // the thread's culture is.
                WriteAttribute(@"GovLength", @"", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@GovLength));
            }
            WriteAttribute(@"Profile", @"", ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Profile);
            // AnyAttr carries extra attributes that are not named in the schema. They are copied
            // as they are, after the known attributes and before the first child element. When
            // AnyAttr is null, the loop is skipped.
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@AnyAttr.Length; ia++) {
                    System.Xml.XmlAttribute attr1 = (System.Xml.XmlAttribute)((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@AnyAttr[ia];
                    WriteXmlAttribute(attr1, o);
                }
            }
            // Child elements follow a fixed order: Name, UseCount, Encoding, Resolution,
            // RateControl, Multicast, Quality, then any extra elements. Changing the order changes
            // the XML that readers receive.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Name);
            // Numeric values go through XmlConvert, which produces text with no characters that
            // need escaping. That is why the Raw variant is used for them, while the Name and
            // Encoding strings use the escaping variant.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@UseCount));
            WriteElementString(@"Encoding", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Encoding);
            // Each nested object is passed with isNullable false. A null Resolution, RateControl
            // or Multicast is therefore left out entirely instead of being written as a nil
            // element.
            Write80_VideoResolution2(@"Resolution", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Resolution, false, false);
            Write81_VideoRateControl2(@"RateControl", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@RateControl, false, false);
            Write4_MulticastConfiguration(@"Multicast", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Multicast, false, false);
            WriteElementStringRaw(@"Quality", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Quality));
            // Any holds extra XmlElement nodes. Each one is written after Quality, as the last
            // content of the element, through WriteElementLiteral with the any flag set, so every
            // node keeps its own name and namespace.
            System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Any;
            if (a0 != null) {
                for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Any.Length; ia++) {
                    if (((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Any[ia] == null) {
                        WriteElementLiteral(((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Any[ia], "", null, false, true);
                    }
                    else {
                        if (((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Any[ia] != null) {
                            WriteElementLiteral(((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Any[ia], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@Any[ia]);
                        }
                    }
                }
            }
            if (((global::Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration)o).@GovLengthSpecified) {
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes the multicast settings in this order: extra attributes, the Address element
        /// through the IP address writer, then Port, TTL and AutoStart as invariant text, then
        /// extra elements. XmlConvert turns AutoStart into lowercase text, so true is written as
        /// &lt;AutoStart&gt;true&lt;/AutoStart&gt;.
        /// </summary>
        private void Write4_MulticastConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MulticastConfiguration", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@AnyAttr.Length; ia++) {
                    System.Xml.XmlAttribute attr2 = (System.Xml.XmlAttribute)((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@AnyAttr[ia];
                    WriteXmlAttribute(attr2, o);
                }
            }
            Write3_IPAddress(@"Address", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Address, false, false);
            WriteElementStringRaw(@"Port", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Port));
            WriteElementStringRaw(@"TTL", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@TTL));
            WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@AutoStart));
            System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Any;
            if (a0 != null) {
                for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Any.Length; ia++) {
                    if (((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Any[ia] == null) {
                        WriteElementLiteral(((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Any[ia], "", null, false, true);
                    }
                    else {
                        if (((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Any[ia] != null) {
                            WriteElementLiteral(((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Any[ia], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Any[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// An IPAddress has no extra attributes or extra elements here, only Type, IPv4Address and
        /// IPv6Address. The enum is converted after the start tag is already open. An invalid Type
        /// value therefore throws while the Address element is still unclosed, leaving the output
        /// partly written.
        /// </summary>
        private void Write3_IPAddress(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.IPAddress)) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", Write2_IPType(((global::Ion.Services.Web.OnVif.Common.IPAddress)o).@Type));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPAddress)o).@IPv4Address);
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPAddress)o).@IPv6Address);
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps the enum to its schema text through an explicit switch. For example, IPType.IPv6
        /// becomes "IPv6". Any value outside the two named members, such as (IPType)5, throws an
        /// exception whose message carries the number formatted invariantly as "5" and the full
        /// enum type name.
        /// </summary>
        private string Write2_IPType(global::Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv4: s = @"IPv4"; break;
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv6: s = @"IPv6"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }

        /// <summary>
        /// Writes rate control as follows. The ConstantBitRate attribute is written only when
        /// ConstantBitRateSpecified is true, so true with the flag set gives
        /// ConstantBitRate="true". Extra attributes follow, then FrameRateLimit and BitrateLimit as
        /// invariant text, then any extra elements.
        /// </summary>
        private void Write81_VideoRateControl2(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoRateControl2 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.VideoRateControl2)) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoRateControl2", @"http://www.onvif.org/ver10/schema");
            if (((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@ConstantBitRateSpecified) {
                WriteAttribute(@"ConstantBitRate", @"", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@ConstantBitRate));
            }
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@AnyAttr.Length; ia++) {
                    System.Xml.XmlAttribute attr3 = (System.Xml.XmlAttribute)((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@AnyAttr[ia];
                    WriteXmlAttribute(attr3, o);
                }
            }
            WriteElementStringRaw(@"FrameRateLimit", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@FrameRateLimit));
            WriteElementStringRaw(@"BitrateLimit", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@BitrateLimit));
            System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@Any;
            if (a0 != null) {
                for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@Any.Length; ia++) {
                    if (((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@Any[ia] == null) {
                        WriteElementLiteral(((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@Any[ia], "", null, false, true);
                    }
                    else {
                        if (((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@Any[ia] != null) {
                            WriteElementLiteral(((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@Any[ia], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@Any[ia]);
                        }
                    }
                }
            }
            if (((global::Ion.Services.Web.OnVif.Common.VideoRateControl2)o).@ConstantBitRateSpecified) {
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes Width before Height, each as invariant text, between any extra attributes and any
        /// extra elements. For example, 1920 by 1080 gives
        /// &lt;Width&gt;1920&lt;/Width&gt;&lt;Height&gt;1080&lt;/Height&gt;.
        /// </summary>
        private void Write80_VideoResolution2(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoResolution2 o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution2)) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoResolution2", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@AnyAttr;
            if (a != null) {
                for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@AnyAttr.Length; ia++) {
                    System.Xml.XmlAttribute attr4 = (System.Xml.XmlAttribute)((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@AnyAttr[ia];
                    WriteXmlAttribute(attr4, o);
                }
            }
            WriteElementStringRaw(@"Width", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@Width));
            WriteElementStringRaw(@"Height", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@Height));
            System.Xml.XmlElement[] a0 = (System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@Any;
            if (a0 != null) {
                for (int ia = 0; ia < ((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@Any.Length; ia++) {
                    if (((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@Any[ia] == null) {
                        WriteElementLiteral(((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@Any[ia], "", null, false, true);
                    }
                    else {
                        if (((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@Any[ia] != null) {
                            WriteElementLiteral(((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@Any[ia], "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((global::Ion.Services.Web.OnVif.Common.VideoResolution2)o).@Any[ia]);
                        }
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Registers no type callbacks, so the writer methods in this class alone decide how these
        /// types are written.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
