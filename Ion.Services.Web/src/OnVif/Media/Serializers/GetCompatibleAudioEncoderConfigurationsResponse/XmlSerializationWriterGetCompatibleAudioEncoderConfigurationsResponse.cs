/*
 * Turns a GetCompatibleAudioEncoderConfigurationsResponse object into XML by walking its object
 * graph from the top down. The public entry writes the root element, and the root writes one
 * Configurations element per array item. Each item writes its scalar children, converts its
 * Encoding enum to text and nests a Multicast element, which in turn nests an Address element.
 * Every nested call passes false for isNullable and needType, so a null child produces no element
 * and an object whose runtime type is a subclass of the declared type makes the writer throw.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleAudioEncoderConfigurationsResponse {
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Globalization;
    using System.Security.Permissions;
    using Ion.Services.Web.OnVif.Media;
    using Ion.Services.Web.OnVif.Common;
    
    /// <summary>
    /// Write methods for serialized classes.
    /// </summary>
    public class XmlSerializationWriterGetCompatibleAudioEncoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point for the whole response: it opens the document, and for a null object it
        /// writes only an empty root element in the media namespace instead of throwing.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetCompatibleAudioEncoderConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            // Marks the next element as the document root for the base writer before the response
            // element is started.
            TopLevelElement();
            Write74_Item(@"GetCompatibleAudioEncoderConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse)o), false, false);
        }
        
        /// <summary>
        /// Writes the response element and its Configurations children; n and ns are the element
        /// name and namespace chosen by the caller.
        /// </summary>
        private void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse o, bool isNullable, bool needType) {
            // The only caller passes isNullable as false, so a null object leaves no trace in the
            // output; only a nullable caller would get a nil element from WriteNullTagLiteral.
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // The exact-type test rejects a subclass instance unless the caller asked for an
            // xsi:type, because this writer emits only the declared type's members.
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media.GetCompatibleAudioEncoderConfigurationsResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            // A null Configurations array writes no children; otherwise each item becomes its own
            // Configurations element in the media namespace, in array order, so three items give
            // three sibling elements and a null item is silently skipped.
            global::Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration[] a = ((global::Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration[])o.@Configurations);
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    Write73_AudioEncoderConfiguration(@"Configurations", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration)a[ia]), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes one audio encoder configuration: the token attribute and any extra attributes,
        /// then Name, UseCount, Encoding, Bitrate, SampleRate, Multicast and SessionTimeout in that
        /// order, then extension elements; reordering these calls changes the element order in the
        /// output.
        /// </summary>
        private void Write73_AudioEncoderConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(@"AudioEncoderConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            // Attributes must be written before any child element, so token and the AnyAttr copies
            // come right after the start tag.
            WriteAttribute(@"token", @"", ((global::System.String)o.@token));
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.@AnyAttr);
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)a[ia]);
                    WriteXmlAttribute(attr, ((global::Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration)o));
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Name));
            // Numbers go through XmlConvert so the output does not depend on culture; for example
            // 64000 stays 64000 with no group separator, and the raw variant skips escaping
            // because such text has no markup characters.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)o.@UseCount)));
            // Write72_AudioEncoding turns the enum into its schema text and throws for any value
            // outside its three known members.
            WriteElementString(@"Encoding", @"http://www.onvif.org/ver10/schema", Write72_AudioEncoding(((global::Ion.Services.Web.OnVif.Common.AudioEncoding)o.@Encoding)));
            WriteElementStringRaw(@"Bitrate", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)o.@Bitrate)));
            WriteElementStringRaw(@"SampleRate", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)o.@SampleRate)));
            // Multicast is written by its own method; because isNullable is false, a null
            // Multicast produces no element.
            Write4_MulticastConfiguration(@"Multicast", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o.@Multicast), false, false);
            WriteElementString(@"SessionTimeout", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@SessionTimeout));
            // Extension elements held in Any are copied after all known members, each written as a
            // literal node.
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])o.@Any);
            if ((e != null)) {
                for (int ia = 0; (ia < e.Length); ia++) {
                    if (((object)(System.Xml.XmlElement)e[ia] != null) 
                                || ((object)(System.Xml.XmlElement)e[ia] == null)) {
                        WriteElementLiteral(((System.Xml.XmlNode)(System.Xml.XmlElement)e[ia]), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement)e[ia]));
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes a multicast block: extra attributes first, then Address, Port, TTL and AutoStart
        /// in that order, then extension elements.
        /// </summary>
        private void Write4_MulticastConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.MulticastConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(@"MulticastConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.@AnyAttr);
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia++) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)a[ia]);
                    WriteXmlAttribute(attr, ((global::Ion.Services.Web.OnVif.Common.MulticastConfiguration)o));
                }
            }
            // The nested address is written inline; a null Address writes nothing, for the same
            // isNullable reason as Multicast.
            Write3_IPAddress(@"Address", @"http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IPAddress)o.@Address), false, false);
            WriteElementStringRaw(@"Port", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)o.@Port)));
            WriteElementStringRaw(@"TTL", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)o.@TTL)));
            // XmlConvert writes the boolean as the lowercase words true or false rather than
            // .NET's True or False.
            WriteElementStringRaw(@"AutoStart", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Boolean)o.@AutoStart)));
            System.Xml.XmlElement[] e = ((System.Xml.XmlElement[])o.@Any);
            if ((e != null)) {
                for (int ia = 0; (ia < e.Length); ia++) {
                    if (((object)(System.Xml.XmlElement)e[ia] != null) 
                                || ((object)(System.Xml.XmlElement)e[ia] == null)) {
                        WriteElementLiteral(((System.Xml.XmlNode)(System.Xml.XmlElement)e[ia]), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement)e[ia]));
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes an address element with Type, IPv4Address and IPv6Address in that order; unlike
        /// the other types, it carries no extension attributes or elements.
        /// </summary>
        private void Write3_IPAddress(string n, string ns, global::Ion.Services.Web.OnVif.Common.IPAddress o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IPAddress)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(@"IPAddress", @"http://www.onvif.org/ver10/schema");
            }
            // Type is converted to text by Write2_IPType, so an undefined enum value aborts the
            // write at this point.
            WriteElementString(@"Type", @"http://www.onvif.org/ver10/schema", Write2_IPType(((global::Ion.Services.Web.OnVif.Common.IPType)o.@Type)));
            WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@IPv4Address));
            WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@IPv6Address));
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Maps the address type enum to its schema text; any value other than the two known
        /// members throws, and the numeric value is reported in invariant culture, so (IPType)5 is
        /// reported as 5.
        /// </summary>
        private string Write2_IPType(global::Ion.Services.Web.OnVif.Common.IPType v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv4: s = @"IPv4"; break;
                case global::Ion.Services.Web.OnVif.Common.IPType.IPv6: s = @"IPv6"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.IPType");
            }
            return s;
        }
        
        /// <summary>
        /// Maps the encoding enum to its schema text; an undefined value such as (AudioEncoding)9
        /// throws an exception that names the value 9 and the enum's full type name.
        /// </summary>
        private string Write72_AudioEncoding(global::Ion.Services.Web.OnVif.Common.AudioEncoding v) {
            string s = null;
            switch (v) {
                case global::Ion.Services.Web.OnVif.Common.AudioEncoding.G711: s = @"G711"; break;
                case global::Ion.Services.Web.OnVif.Common.AudioEncoding.G726: s = @"G726"; break;
                case global::Ion.Services.Web.OnVif.Common.AudioEncoding.AAC: s = @"AAC"; break;
                default: throw CreateInvalidEnumValueException(((System.Int64)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.AudioEncoding");
            }
            return s;
        }
        
        /// <summary>
        /// Nothing is registered, because every type here is written inline rather than by
        /// reference.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
#pragma warning restore 1591
