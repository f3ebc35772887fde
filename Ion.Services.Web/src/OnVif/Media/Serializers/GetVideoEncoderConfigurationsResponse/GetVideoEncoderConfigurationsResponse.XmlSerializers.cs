 /*
  * Turns a GetVideoEncoderConfigurationsResponse object into XML, using the output primitives
  * inherited from XmlSerializationWriter. Control enters at Write75_Item, which starts the
  * document and passes the root to Write74_Item. Each element writer emits its start tag, then its
  * attributes, then its child elements in a fixed order, calling a helper for each nested type
  * before closing its own tag. Enum helpers turn values into their schema text and throw on any
  * value they do not list. The root and its Configurations children use the media WSDL namespace,
  * while everything inside a configuration uses the ver10 schema namespace.
  */
 #pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationsResponse {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public class XmlSerializationWriterGetVideoEncoderConfigurationsResponse : global::System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// Public entry point that takes an untyped object. A null input still yields a document
        /// with one empty root element. A non-null object of a different class fails at the cast
        /// below with an InvalidCastException.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"GetVideoEncoderConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Tells the base writer that the next element it starts is the document root.
            TopLevelElement();
            // Both flags are false, so the root gets neither xsi:nil nor xsi:type, and a subclass
            // instance is rejected by the exact-type check in Write74_Item.
            Write74_Item(@"GetVideoEncoderConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse)o), false, false);
        }
        
        /// <summary>
        /// Same pattern as every element writer below. A null object writes a nil element only when
        /// isNullable is true, and otherwise writes nothing. When needType is false the runtime
        /// type must match exactly, so a derived class throws instead of being written.
        /// </summary>
        void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            // Only the namespace is passed here, with a null type name, so any xsi:type written
            // for the root carries no local name.
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // Each array entry becomes a sibling Configurations element directly under the root,
            // with no wrapper element. A null array writes no Configurations at all.
            global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration[] configurations = ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration[])o.Configurations);
            if (configurations != null) {
                for (int ia = 0; ia < ((global::System.Collections.ICollection)configurations).Count; ia++) {
                    // With isNullable false, a null entry writes nothing. For example, an array of
                    // three with a null in the middle produces two Configurations elements.
                    Write73_VideoEncoderConfiguration(@"Configurations", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)configurations[ia]), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Child elements are written in the order the schema sequence expects: Name, UseCount,
        /// Encoding, Resolution, Quality, RateControl, MPEG4, H264, Multicast, SessionTimeout, then
        /// any extension elements. Reordering these calls changes the XML that readers see.
        /// </summary>
        void Write73_VideoEncoderConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoEncoderConfiguration", @"http://www.onvif.org/ver10/schema");
            // The token goes out as an attribute with no namespace, and it must be written before
            // any child element starts.
            WriteAttribute(@"token", @"", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@token);
            // Extra attributes held in AnyAttr are appended after token, still before the first
            // child element, because XML attributes cannot follow content.
            global::System.Xml.XmlAttribute[] anyAttributes = ((global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@AnyAttr);
            if (anyAttributes != null) {
                for (int ia = 0; ia < ((global::System.Collections.ICollection)anyAttributes).Count; ia++) {
                    {
                        global::System.Xml.XmlAttribute anyAttribute = (global::System.Xml.XmlAttribute)((global::System.Xml.XmlAttribute[])anyAttributes)[ia];
                            WriteXmlAttribute(anyAttribute, ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o));
                    }
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@Name);
            // The Raw variant skips escaping because XmlConvert already produces valid numeric
            // text; for example, a UseCount of 3 becomes "3".
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@UseCount));
            // The enum is converted to text before the element is written, so an unknown value
            // throws before any Encoding element is emitted.
            WriteElementString(@"Encoding", @"http://www.onvif.org/ver10/schema", Write66_VideoEncoding(((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@Encoding));
            Write67_VideoResolution(@"Resolution", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@Resolution, false, false);
            // Quality is written as a Single through XmlConvert, which does not depend on the
            // culture; for example, 4.5 is written as "4.5" even where the local decimal separator
            // is a comma.
            WriteElementStringRaw(@"Quality", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString((global::System.Single)((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@Quality));
            Write68_VideoRateControl(@"RateControl", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@RateControl, false, false);
            // MPEG4 and H264 are handled separately: each one is written when it is non-null and
            // skipped when it is null, so both can appear in the same configuration.
            Write70_Mpeg4Configuration(@"MPEG4", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@MPEG4, false, false);
            Write72_H264Configuration(@"H264", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@H264, false, false);
            Write5_MulticastConfiguration(@"Multicast", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@Multicast, false, false);
            WriteElementString(@"SessionTimeout", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@SessionTimeout);
            // Extension elements held in Any come after every fixed child, so they always close
            // the configuration's content.
            global::System.Xml.XmlElement[] anyElements = ((global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration)o).@Any);
            if (anyElements != null) {
                for (int ia = 0; ia < ((global::System.Collections.ICollection)anyElements).Count; ia++) {
                    if (anyElements[ia] != null || anyElements[ia] == null) {
                        // Each node is written as it is, under its own name and namespace, because
                        // an empty name and a null namespace are passed along with the any flag
                        // set to true.
                        WriteElementLiteral(((global::System.Xml.XmlNode)anyElements[ia]), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((object)(anyElements[ia])));
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Follows the same layout as the configuration writer: extension attributes first, then
        /// Address, Port, TTL and AutoStart, then extension elements at the end.
        /// </summary>
        void Write5_MulticastConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"MulticastConfiguration", @"http://www.onvif.org/ver10/schema");
            global::System.Xml.XmlAttribute[] anyAttributes = ((global::System.Xml.XmlAttribute[])((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@AnyAttr);
            if (anyAttributes != null) {
                for (int ia = 0; ia < ((global::System.Collections.ICollection)anyAttributes).Count; ia++) {
                    {
                        global::System.Xml.XmlAttribute anyAttribute = (global::System.Xml.XmlAttribute)((global::System.Xml.XmlAttribute[])anyAttributes)[ia];
                            WriteXmlAttribute(anyAttribute, ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o));
                    }
                }
            }
            // The nested address is written through the IP-address helper with isNullable false,
            // so a null Address leaves no Address element.
            Write4_IPAddress(@"Address", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Address, false, false);
            WriteElementStringRaw(@"Port", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Port));
            WriteElementStringRaw(@"TTL", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@TTL));
            // XmlConvert writes a boolean in lowercase XML form, so AutoStart appears as "true" or
            // "false".
            WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@AutoStart));
            // The extension elements are handled the same way as in the configuration writer,
            // after all the fixed children.
            global::System.Xml.XmlElement[] anyElements = ((global::System.Xml.XmlElement[])((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o).@Any);
            if (anyElements != null) {
                for (int ia = 0; ia < ((global::System.Collections.ICollection)anyElements).Count; ia++) {
                    if (anyElements[ia] != null || anyElements[ia] == null) {
                        WriteElementLiteral(((global::System.Xml.XmlNode)anyElements[ia]), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((object)(anyElements[ia])));
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the Type element and then both address strings, with IPv4 before IPv6, inside a
        /// single Address element.
        /// </summary>
        void Write4_IPAddress(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IPAddress)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            // The IP type is turned into text first, so an out-of-range value aborts the write
            // before the Type element appears.
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", Write3_IPType(((global::Ion.Services.Web.OnVif.Common.IPAddress)o).@Type));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPAddress)o).@IPv4Address);
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPAddress)o).@IPv6Address);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps IPType to its schema text. A value cast from an undefined number, such as
        /// (IPType)7, reaches the default branch and throws with "7" and the enum's full name.
        /// </summary>
        string Write3_IPType(global::Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv4: s = @"IPv4"; break;
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv6: s = @"IPv6"; break;
                // The number is formatted with InvariantCulture so that the exception text does
                // not depend on the thread's culture.
                default: throw CreateInvalidEnumValueException(((long)v).ToString(global::System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        /// <summary>
        /// Writes GovLength as a raw number and then the profile name; the profile is converted
        /// before its element is written.
        /// </summary>
        void Write72_H264Configuration(string n, string ns, global::Ion.Services.Web.OnVif.Common.H264Configuration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.H264Configuration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"H264Configuration", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"GovLength", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.H264Configuration)o).@GovLength));
            WriteElementString(@"H264Profile", @"http://www.onvif.org/ver10/schema", Write71_H264Profile(((global::Ion.Services.Web.OnVif.Common.H264Configuration)o).@H264Profile));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Accepts only the four listed profiles, writing each one under the same name as its enum
        /// member.
        /// </summary>
        string Write71_H264Profile(global::Ion.Services.Web.OnVif.Common.H264Profile v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.H264Profile.Baseline: s = @"Baseline"; break;
                case global::Ion.Services.Web.OnVif.Common.H264Profile.Main: s = @"Main"; break;
                case global::Ion.Services.Web.OnVif.Common.H264Profile.Extended: s = @"Extended"; break;
                case global::Ion.Services.Web.OnVif.Common.H264Profile.High: s = @"High"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(global::System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.H264Profile");
            }
            return s;
        }
        
        /// <summary>
        /// Same layout as the H264 writer, but it uses the MPEG-4 profile helper and element name.
        /// </summary>
        void Write70_Mpeg4Configuration(string n, string ns, global::Ion.Services.Web.OnVif.Common.Mpeg4Configuration o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.Mpeg4Configuration)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"Mpeg4Configuration", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"GovLength", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.Mpeg4Configuration)o).@GovLength));
            WriteElementString(@"Mpeg4Profile", @"http://www.onvif.org/ver10/schema", Write69_Mpeg4Profile(((global::Ion.Services.Web.OnVif.Common.Mpeg4Configuration)o).@Mpeg4Profile));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Only SP and ASP have text; any other value throws.
        /// </summary>
        string Write69_Mpeg4Profile(global::Ion.Services.Web.OnVif.Common.Mpeg4Profile v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.Mpeg4Profile.SP: s = @"SP"; break;
                case global::Ion.Services.Web.OnVif.Common.Mpeg4Profile.ASP: s = @"ASP"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(global::System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.Mpeg4Profile");
            }
            return s;
        }
        
        /// <summary>
        /// Writes three numeric limits in the schema order: frame rate, encoding interval, then
        /// bitrate.
        /// </summary>
        void Write68_VideoRateControl(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoRateControl o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoRateControl)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoRateControl", @"http://www.onvif.org/ver10/schema");
            // Each limit is formatted by XmlConvert, so the output does not depend on the culture;
            // for example, a frame rate of 25 is written as "25".
            WriteElementStringRaw(@"FrameRateLimit", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoRateControl)o).@FrameRateLimit));
            WriteElementStringRaw(@"EncodingInterval", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoRateControl)o).@EncodingInterval));
            WriteElementStringRaw(@"BitrateLimit", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoRateControl)o).@BitrateLimit));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes Width before Height, both as raw numeric text.
        /// </summary>
        void Write67_VideoResolution(string n, string ns, global::Ion.Services.Web.OnVif.Common.VideoResolution o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.VideoResolution)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"VideoResolution", @"http://www.onvif.org/ver10/schema");
            WriteElementStringRaw(@"Width", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoResolution)o).@Width));
            WriteElementStringRaw(@"Height", @"http://www.onvif.org/ver10/schema", global::System.Xml.XmlConvert.ToString(((global::Ion.Services.Web.OnVif.Common.VideoResolution)o).@Height));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps the encoding enum to one of three schema strings; any value outside JPEG, MPEG4 and
        /// H264 throws before the Encoding element is written.
        /// </summary>
        string Write66_VideoEncoding(global::Ion.Services.Web.OnVif.Common.VideoEncoding v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.VideoEncoding.JPEG: s = @"JPEG"; break;
                case global::Ion.Services.Web.OnVif.Common.VideoEncoding.MPEG4: s = @"MPEG4"; break;
                case global::Ion.Services.Web.OnVif.Common.VideoEncoding.H264: s = @"H264"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(global::System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.VideoEncoding");
            }
            return s;
        }
        
        /// <summary>
        /// Satisfies the abstract member of the base writer; it registers no callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
#pragma warning restore 1591
