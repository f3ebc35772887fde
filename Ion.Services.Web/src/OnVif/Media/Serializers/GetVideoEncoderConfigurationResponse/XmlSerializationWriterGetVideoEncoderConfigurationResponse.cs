/*
 * Serializes a GetVideoEncoderConfigurationResponse object graph to XML by recursive descent.
 * Write75_Item is the public entry point and Write74_Item writes the response element. Each nested
 * type then has its own writer method that opens an element, writes attributes, writes children in
 * a fixed order and closes it. Enum fields become text through small switch methods that throw on
 * values they do not list. The response element and its Configuration child use the media wsdl
 * namespace, while everything inside Configuration uses the schema namespace. Output state lives
 * in the XmlSerializationWriter base, so each method keeps the order start element, attributes,
 * children, end element.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationResponse {
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using Ion.Services.Web.OnVif.Media;
    using Ion.Services.Web.OnVif.Common;
    
    /// <summary>
    /// Writer for one document shape; it holds no fields of its own and relies entirely on the base
    /// class output state.
    /// </summary>
    public class XmlSerializationWriterGetVideoEncoderConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Starts the document, then writes a bare empty root element for null and stops; any
        /// non-null argument is cast to GetVideoEncoderConfigurationResponse, so an object of
        /// another type throws InvalidCastException before anything else is written.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetVideoEncoderConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            Write74_Item(@"GetVideoEncoderConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse)o), false, false);
        }
        
        /// <summary>
        /// Pattern shared by every object writer below: null writes an xsi:nil element only when
        /// isNullable is true and otherwise nothing, and with needType false the runtime type must
        /// match exactly, so a derived instance throws CreateUnknownTypeException. Every call in
        /// this file passes false for both flags, so the xsi:type branch is not reached from here.
        /// </summary>
        private void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // Configuration is passed with isNullable false, so a null Configuration yields an
            // empty response element rather than an xsi:nil child.
            Write73_VideoEncoderConfiguration(@"Configuration", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o.Configuration), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the token attribute and any extra attributes right after the start tag, because
        /// attributes cannot follow child content, then the known children in a fixed sequence,
        /// then extension elements last; reordering these calls changes the produced XML.
        /// </summary>
        private void Write73_VideoEncoderConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoEncoderConfiguration", @"http://www.onvif.org/ver10/schema");
            // The token attribute has no namespace; a null token writes no attribute at all.
            WriteAttribute(@"token", @"", ((global::System.String)o.token));
            // AnyAttr carries extra attributes; null means none, and each entry is copied onto the
            // current element in array order.
            global::System.Xml.XmlAttribute[] a0 = ((global::System.Xml.XmlAttribute[])o.AnyAttr);
            if ((a0 != null)) {
                int ai0 = 0;
                int al0 = a0.Length;
                while ((ai0 < al0)) {
                    global::System.Xml.XmlAttribute ia0 = ((global::System.Xml.XmlAttribute)a0[ai0]);
                    WriteXmlAttribute(ia0, ((object)o));
                    ai0 = ((int)(ai0 + 1));
                }
            }
            // String fields go through WriteElementString, which escapes the text and skips the
            // element entirely when the value is null; numeric fields use the Raw variant because
            // XmlConvert output needs no escaping.
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.Name));
            // Value-type fields are always written, so a UseCount of 0 still yields a UseCount
            // element containing 0.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.UseCount)));
            // The enum is converted by Write66_VideoEncoding, so an unlisted Encoding value aborts
            // serialization midway through the element.
            WriteElementString(@"Encoding", @"http://www.onvif.org/ver10/schema", Write66_VideoEncoding(((global::Ion.Services.Web.OnVif.Common.VideoEncoding)o.Encoding)));
            Write67_VideoResolution(@"Resolution", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoResolution)o.Resolution), false, false);
            // XmlConvert formats the float independently of the thread culture, for example 5.5f
            // becomes 5.5 and never 5,5.
            WriteElementStringRaw(@"Quality", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((float)o.Quality)));
            Write68_VideoRateControl(@"RateControl", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoRateControl)o.RateControl), false, false);
            // Each optional sub-object is passed with isNullable false, so a null MPEG4, H264,
            // Multicast, Resolution or RateControl simply produces no element.
            Write70_Mpeg4Configuration(@"MPEG4", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.Mpeg4Configuration)o.MPEG4), false, false);
            Write72_H264Configuration(@"H264", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.H264Configuration)o.H264), false, false);
            Write5_MulticastConfiguration(@"Multicast", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o.Multicast), false, false);
            WriteElementString(@"SessionTimeout", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.SessionTimeout));
            // Any carries extension elements; a null array means none, and each entry is handed to
            // WriteElementLiteral with an empty name, no namespace override, isNullable false and
            // the any flag set.
            global::System.Xml.XmlElement[] a11 = ((global::System.Xml.XmlElement[])o.Any);
            if ((a11 != null)) {
                int ai11 = 0;
                int al11 = a11.Length;
                while ((ai11 < al11)) {
                    if (((a11[ai11] != null) 
                                || (a11[ai11] == null))) {
                        WriteElementLiteral(a11[ai11], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a11[ai11]);
                    }
                    ai11 = ((int)(ai11 + 1));
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Same layout as the encoder configuration: extra attributes first, then Address, Port,
        /// TTL and AutoStart, then extension elements.
        /// </summary>
        private void Write5_MulticastConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MulticastConfiguration", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] a0 = ((global::System.Xml.XmlAttribute[])o.AnyAttr);
            if ((a0 != null)) {
                int ai0 = 0;
                int al0 = a0.Length;
                while ((ai0 < al0)) {
                    global::System.Xml.XmlAttribute ia0 = ((global::System.Xml.XmlAttribute)a0[ai0]);
                    WriteXmlAttribute(ia0, ((object)o));
                    ai0 = ((int)(ai0 + 1));
                }
            }
            // A null Address writes no Address element because isNullable is false.
            Write4_IPAddress(@"Address", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPAddress)o.Address), false, false);
            WriteElementStringRaw(@"Port", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.Port)));
            WriteElementStringRaw(@"TTL", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.TTL)));
            // XmlConvert writes booleans in lowercase, so true becomes true and not True.
            WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((bool)o.AutoStart)));
            global::System.Xml.XmlElement[] a8 = ((global::System.Xml.XmlElement[])o.Any);
            if ((a8 != null)) {
                int ai8 = 0;
                int al8 = a8.Length;
                while ((ai8 < al8)) {
                    if (((a8[ai8] != null) 
                                || (a8[ai8] == null))) {
                        WriteElementLiteral(a8[ai8], @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a8[ai8]);
                    }
                    ai8 = ((int)(ai8 + 1));
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Type is always written because it is an enum; IPv4Address and IPv6Address are each left
        /// out when null.
        /// </summary>
        private void Write4_IPAddress(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IPAddress)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", Write3_IPType(((global::Ion.Services.Web.OnVif.Common.IPType)o.Type)));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.IPv4Address));
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.IPv6Address));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps each listed IPType member to its text; any other value, for example (IPType)99,
        /// throws with the number rendered invariantly as 99 together with the enum's full name.
        /// </summary>
        private string Write3_IPType(global::Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv4: s = @"IPv4"; break;
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv6: s = @"IPv6"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        private void Write72_H264Configuration(string n, string ns, global::Ion.Services.Web.OnVif.Common.H264Configuration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.H264Configuration)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"H264Configuration", @"http://www.onvif.org/ver10/schema");
            // GovLength is an int and is always written, even when 0.
            WriteElementStringRaw(@"GovLength", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.GovLength)));
            WriteElementString(@"H264Profile", @"http://www.onvif.org/ver10/schema", Write71_H264Profile(((global::Ion.Services.Web.OnVif.Common.H264Profile)o.H264Profile)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Only the four listed profiles produce text; any other value throws the same way as in
        /// Write3_IPType.
        /// </summary>
        private string Write71_H264Profile(global::Ion.Services.Web.OnVif.Common.H264Profile v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.H264Profile.Baseline: s = @"Baseline"; break;
                case global::Ion.Services.Web.OnVif.Common.H264Profile.Main: s = @"Main"; break;
                case global::Ion.Services.Web.OnVif.Common.H264Profile.Extended: s = @"Extended"; break;
                case global::Ion.Services.Web.OnVif.Common.H264Profile.High: s = @"High"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.H264Profile");
            }
            return s;
        }
        
        private void Write70_Mpeg4Configuration(string n, string ns, global::Ion.Services.Web.OnVif.Common.Mpeg4Configuration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Configuration)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Mpeg4Configuration", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"GovLength", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.GovLength)));
            WriteElementString(@"Mpeg4Profile", @"http://www.onvif.org/ver10/schema", Write69_Mpeg4Profile(((global::Ion.Services.Web.OnVif.Common.Mpeg4Profile)o.Mpeg4Profile)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Only SP and ASP are accepted; any other value throws with its numeric form.
        /// </summary>
        private string Write69_Mpeg4Profile(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.Mpeg4Profile.SP: s = @"SP"; break;
                case global::Ion.Services.Web.OnVif.Common.Mpeg4Profile.ASP: s = @"ASP"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.Mpeg4Profile");
            }
            return s;
        }
        
        /// <summary>
        /// All three limits are ints and are always written in this order.
        /// </summary>
        private void Write68_VideoRateControl(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoRateControl o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoRateControl)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoRateControl", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"FrameRateLimit", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.FrameRateLimit)));
            WriteElementStringRaw(@"EncodingInterval", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.EncodingInterval)));
            WriteElementStringRaw(@"BitrateLimit", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.BitrateLimit)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Width and Height are always written, so an unset resolution appears as 0 by 0.
        /// </summary>
        private void Write67_VideoResolution(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoResolution o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution)))) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoResolution", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"Width", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.Width)));
            WriteElementStringRaw(@"Height", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)o.Height)));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Only JPEG, MPEG4 and H264 produce text; any other value throws and stops the enclosing
        /// write.
        /// </summary>
        private string Write66_VideoEncoding(global::Ion.Services.Web.OnVif.Common.VideoEncoding v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.VideoEncoding.JPEG: s = @"JPEG"; break;
                case global::Ion.Services.Web.OnVif.Common.VideoEncoding.MPEG4: s = @"MPEG4"; break;
                case global::Ion.Services.Web.OnVif.Common.VideoEncoding.H264: s = @"H264"; break;
                default: throw CreateInvalidEnumValueException(((long)(v)).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.VideoEncoding");
            }
            return s;
        }
        
        /// <summary>
        /// No callbacks are registered; the override exists because the base method is abstract.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }

}
