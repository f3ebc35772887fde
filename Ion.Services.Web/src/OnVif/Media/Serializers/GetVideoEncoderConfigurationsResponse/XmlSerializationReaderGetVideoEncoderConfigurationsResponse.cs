/*
 * Turns an XML document listing video encoder configurations into a
 * GetVideoEncoderConfigurationsResponse object graph by walking the base class's XmlReader one
 * node at a time. Read75_Item is the entry point: it checks the root element, then Read74_Item
 * collects each Configurations child through Read73_VideoEncoderConfiguration, which descends into
 * the resolution, rate-control, MPEG4, H264 and multicast readers and maps enumeration text
 * through small switch methods. Every reader compares element and attribute names by reference
 * against strings that InitIDs interns in the reader's NameTable, so InitIDs must run first. Each
 * element reader follows the same order: optional nil and type checks, then attributes, then an
 * empty-element shortcut, then a child loop that ends at the matching end tag.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationsResponse {
    public class XmlSerializationReaderGetVideoEncoderConfigurationsResponse: System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idN_ field holds a string interned in the reader's NameTable by InitIDs. The Read
        /// methods compare these fields by reference with Reader.LocalName and Reader.NamespaceURI.
        /// That only works because the reader returns the same interned instance for equal names; a
        /// string built any other way would never match, even with equal text.
        /// </summary>
        private string id23_IPAddress;
        
        private string id3_Item;
        
        private string id14_MPEG4;
        
        private string id37_Width;
        
        private string id20_Port;
        
        private string id4_Configurations;
        
        private string id32_VideoRateControl;
        
        private string id22_AutoStart;
        
        private string id16_Multicast;
        
        private string id13_RateControl;
        
        /// <summary>
        /// Shared by the H264 and MPEG4 readers, since both map a GovLength child to a member.
        /// </summary>
        private string id28_GovLength;
        
        private string id18_MulticastConfiguration;
        
        /// <summary>
        /// Namespace of the response wrapper and of its Configurations children. Everything nested
        /// inside a configuration uses id6_Item instead.
        /// </summary>
        private string id2_Item;
        
        private string id21_TTL;
        
        private string id27_H264Configuration;
        
        private string id26_IPv6Address;
        
        /// <summary>
        /// Local name the root element must carry for Read75_Item to accept the document.
        /// </summary>
        private string id1_Item;
        
        private string id5_VideoEncoderConfiguration;
        
        private string id8_Name;
        
        private string id25_IPv4Address;
        
        private string id34_EncodingInterval;
        
        private string id33_FrameRateLimit;
        
        private string id30_Mpeg4Configuration;
        
        private string id11_Resolution;
        
        /// <summary>
        /// Local name of the only attribute that VideoEncoderConfiguration maps to a member. Any
        /// other attribute on that element goes to AnyAttr.
        /// </summary>
        private string id7_token;
        
        private string id36_VideoResolution;
        
        private string id17_SessionTimeout;
        
        private string id24_Type;
        
        private string id31_Mpeg4Profile;
        
        /// <summary>
        /// Schema namespace for every element inside a configuration, and for the xsi:type names
        /// checked in the nested readers.
        /// </summary>
        private string id6_Item;
        
        private string id29_H264Profile;
        
        private string id38_Height;
        
        private string id15_H264;
        
        private string id9_UseCount;
        
        private string id10_Encoding;
        
        private string id19_Address;
        
        private string id12_Quality;
        
        private string id35_BitrateLimit;
        
        /// <summary>
        /// Entry point for a whole document. MoveToContent skips the XML declaration, comments and
        /// whitespace, so the check below sees the first real node. A root element with a different
        /// local name or namespace throws. A non-element, such as input that has already ended, is
        /// reported through UnknownNode and the method returns null. The result is typed object, so
        /// callers must cast it to the response type.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(id1_Item) 
                            && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    // Passes false for both flags, so the root is never treated as nil and its
                    // xsi:type is not checked.
                    o = Read74_Item(false, false);
                }
                else {
                    // Throwing here, rather than skipping, stops a document with the wrong root
                    // from producing an empty response object.
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver10/media/wsdl:GetVideoEncoderConfigurationsResponse");
            }
            return o;
        }
        
        /// <summary>
        /// Builds the response object and fills Configurations from repeated Configurations
        /// children, in document order.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse Read74_Item(
                    bool isNullable, bool checkType) {
            // GetXsiType and ReadNull only run when their flags are true. Every call in this class
            // passes false for both flags, so the nil and type branches below are not taken on any
            // path shown here.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType)
                            == (object)(null))) {
                }
                else {
                    if (((object)(xsiType.Name) != (object)(id3_Item) 
                                || (object)(xsiType.Namespace) != (object)(id2_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            // A nil element yields null and consumes nothing further. This only happens when a
            // caller passes isNullable as true.
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse o;
            o = new Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationsResponse();
            // a_0 is a growth buffer and ca_0 counts its filled slots. The array is trimmed to its
            // real size only once reading is done.
            Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes on the wrapper map to no member. Every attribute except a namespace
            // declaration is reported as unknown and then ignored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Moves back from the attribute list to the element itself, which IsEmptyElement and
            // ReadStartElement both need.
            Reader.MoveToElement();
            // A self-closing wrapper has no end tag to read. The element is skipped and
            // Configurations is set from the still-empty buffer, without entering the loop.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration), true)));
                return o;
            }
            // Consumes the start tag so the loop below begins on the first child node.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // The ReaderCount snapshot lets CheckReaderCount detect an iteration in which the
            // reader did not advance. Without it, a node that no branch consumes could loop
            // forever.
            int readerCount0 = ReaderCount;
            // Stops at the wrapper's end tag, or at None if the input ends early.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(id4_Configurations) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        // EnsureArrayIndex grows the buffer when ca_0 reaches its length, so any
                        // number of configurations fits. For example, three Configurations
                        // children leave ca_0 at 3.
                        a_0 = ((Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration))));
                        a_0[ca_0++] = Read73_VideoEncoderConfiguration(false, false);
                    }
                    else {
                        // Elements with another name or namespace are reported and skipped; they
                        // are not stored on the response.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    // Text or other non-element content between children is reported the same way.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                // Skips whitespace and comments so the next test sees an element or the end tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to exactly ca_0 entries. After three children were read into a
            // larger buffer, Configurations gets a three-element array.
            o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration), true)));
            // Consumes the wrapper's end tag so the caller resumes after it.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one configuration: the token attribute, ten known child elements in any order, and
        /// extra content collected in Any and AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration Read73_VideoEncoderConfiguration(
                    bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType)
                            == (object)(null))) {
                }
                else {
                    if (((object)(xsiType.Name) != (object)(id5_VideoEncoderConfiguration) 
                                || (object)(xsiType.Namespace) != (object)(id6_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration();
            // a_12 buffers child elements that match no member, for Any. a_14 buffers attributes
            // that match no member, for AnyAttr.
            System.Xml.XmlElement[] a_12 = null;
            int ca_12 = 0;
            System.Xml.XmlAttribute[] a_14 = null;
            int ca_14 = 0;
            // One flag per member slot. Index 2 is the token attribute, and indices 0, 1 and 3 to
            // 10 are child elements, so each member is assigned at most once.
            bool[] paramsRead = new bool[13];
            while (Reader.MoveToNextAttribute()) {
                // Only the first token attribute is taken, and a namespace declaration is never
                // stored.
                if (((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(id7_token) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item))) 
                            && (IsXmlnsAttribute(Reader.Name) == false))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    // Any other attribute is turned into an XmlAttribute through the base class's
                    // Document. It is passed through ParseWsdlArrayType and appended to the
                    // AnyAttr buffer.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_14 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_14, ca_14, typeof(System.Xml.XmlAttribute))));
                    a_14[ca_14++] = attr;
                }
            }
            // Any and AnyAttr are assigned before the body so they are already set if the element
            // turns out to be empty. They are assigned again after the loop so they include child
            // elements.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing configuration can only carry attributes. The extras are stored and
            // the method returns without reading children, leaving every element member at its
            // default.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            // Consumes the start tag; every later branch must consume exactly one child, or
            // CheckReaderCount will stop the loop.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            // Snapshot for this loop's progress check, independent of the one in Read74_Item.
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each branch requires the local name, the schema namespace and a cleared
                    // flag. Once a member is read, a repeat of the same element falls through to
                    // the Any bucket. For example, two Name children give Name the first value and
                    // put the second element into Any.
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id8_Name) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[0] == false))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id9_UseCount) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[1] == false))) {
                        // XmlConvert.ToInt32 uses invariant XML number syntax. It throws on text
                        // such as "ten" and on values outside Int32, such as 2147483648, which
                        // aborts the whole read.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(id10_Encoding) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[3] == false))) {
                        // Encoding text is mapped through Read66_VideoEncoding, which accepts only
                        // exact, case-sensitive JPEG, MPEG4 or H264.
                        string tmp54 = Reader.ReadElementString();
                        o.Encoding = Read66_VideoEncoding(tmp54);
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4] 
                                && ((object)(Reader.LocalName) == (object)(id11_Resolution) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[4] == false))) {
                        // Nested complex members have their own readers, each of which consumes
                        // the child element up to and including its end tag.
                        o.Resolution = Read67_VideoResolution(false, false);
                        paramsRead[4] = true;
                    }
                    else if (((!paramsRead[5] 
                                && ((object)(Reader.LocalName) == (object)(id12_Quality) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[5] == false))) {
                        // Quality is parsed as a float in XML syntax: "4.5" yields 4.5f, and a
                        // comma decimal separator throws.
                        o.Quality = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (((!paramsRead[6] 
                                && ((object)(Reader.LocalName) == (object)(id13_RateControl) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[6] == false))) {
                        // Rate control is read as a nested object, so a missing RateControl child
                        // leaves the member unset rather than zero-filled.
                        o.RateControl = Read68_VideoRateControl(false, false);
                        paramsRead[6] = true;
                    }
                    else if (((!paramsRead[7] 
                                && ((object)(Reader.LocalName) == (object)(id14_MPEG4) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[7] == false))) {
                        o.MPEG4 = Read70_Mpeg4Configuration(false, false);
                        paramsRead[7] = true;
                    }
                    else if (((!paramsRead[8] 
                                && ((object)(Reader.LocalName) == (object)(id15_H264) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[8] == false))) {
                        // MPEG4 and H264 are separate flags, so a document may fill both; nothing
                        // here checks them against Encoding.
                        o.H264 = Read72_H264Configuration(false, false);
                        paramsRead[8] = true;
                    }
                    else if (((!paramsRead[9] 
                                && ((object)(Reader.LocalName) == (object)(id16_Multicast) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[9] == false))) {
                        o.Multicast = Read5_MulticastConfiguration(false, false);
                        paramsRead[9] = true;
                    }
                    else if (((!paramsRead[10] 
                                && ((object)(Reader.LocalName) == (object)(id17_SessionTimeout) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[10] == false))) {
                        string tmp55 = Reader.ReadElementString();
                        // CollapseWhitespace trims the surrounding whitespace, so " PT1M " is
                        // stored as "PT1M". The value stays a string and is not parsed as a
                        // duration.
                        o.SessionTimeout = CollapseWhitespace(tmp55);
                        paramsRead[10] = true;
                    }
                    else {
                        a_12 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_12, ca_12, typeof(System.Xml.XmlElement))));
                        // An unmatched or repeated element is kept whole as an XmlElement rather
                        // than rejected, so content this reader does not model survives in Any.
                        a_12[ca_12++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content such as stray text is reported. The string lists the
                    // expected qualified names for that report.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Resolution, http://www.onvif.org/ver10/schema:Quality, http://www.onvif.org/ver10/schema:RateControl, http://www.onvif.org/ver10/schema:MPEG4, http://www.onvif.org/ver10/schema:H264, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // Final trim of both buffers after the loop, replacing the values set before the body.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_12, ca_12, typeof(System.Xml.XmlElement), true)));
            // Consumes the configuration's end tag before returning to Read74_Item.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads multicast settings: Address through Read4_IPAddress, integer Port and TTL, and
        /// boolean AutoStart. As in the configuration reader, extra attributes and elements are
        /// kept in AnyAttr and Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read5_MulticastConfiguration(
                    bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType)
                            == (object)(null))) {
                }
                else {
                    if (((object)(xsiType.Name) != (object)(id18_MulticastConfiguration) 
                                || (object)(xsiType.Namespace) != (object)(id6_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            bool[] paramsRead = new bool[6];
            // Unlike the configuration reader, no attribute maps to a member here, so every
            // non-namespace attribute goes into the AnyAttr buffer.
            while (Reader.MoveToNextAttribute()) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_4 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute))));
                    a_4[ca_4++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing Multicast element gives an object with default Port, TTL and
            // AutoStart and a null Address.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id19_Address) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[0] == false))) {
                        // The address is a nested element, so its own reader consumes it and its
                        // end tag.
                        o.Address = Read4_IPAddress(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id20_Port) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[1] == false))) {
                        // Port and TTL are parsed as Int32 with no range check here, so a Port of
                        // 70000 is stored as given.
                        o.Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(id21_TTL) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[2] == false))) {
                        o.TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(id22_AutoStart) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[3] == false))) {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0; other text such as
                        // "yes" throws.
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        // Unknown or repeated children go to Any rather than to UnknownNode.
                        a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                        a_2[ca_2++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an address: a Type enumeration plus IPv4 or IPv6 text. This type has no Any or
        /// AnyAttr members, so unknown attributes and children are reported and dropped, not
        /// stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read4_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType)
                            == (object)(null))) {
                }
                else {
                    if (((object)(xsiType.Name) != (object)(id23_IPAddress) 
                                || (object)(xsiType.Namespace) != (object)(id6_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPAddress o;
            o = new Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // An empty Address element yields an IPAddress with every member left at its default.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id24_Type) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[0] == false))) {
                        string tmp57 = Reader.ReadElementString();
                        // Type text must be exactly IPv4 or IPv6, or Read3_IPType throws.
                        o.Type = Read3_IPType(tmp57);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id25_IPv4Address) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[1] == false))) {
                        string tmp58 = Reader.ReadElementString();
                        // Only surrounding whitespace is removed; the address format itself is not
                        // validated, and both address members may be filled whatever Type says.
                        o.IPv4Address = CollapseWhitespace(tmp58);
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(id26_IPv6Address) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[2] == false))) {
                        string tmp59 = Reader.ReadElementString();
                        o.IPv6Address = CollapseWhitespace(tmp59);
                        paramsRead[2] = true;
                    }
                    else {
                        // Unlike Read73 and Read5, extras here are discarded, so a repeated
                        // IPv4Address is dropped after the first.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps enumeration text by exact, case-sensitive match. Input such as "ipv4", or a value
        /// with surrounding spaces, throws an exception built by CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPType Read3_IPType(string s) {
            switch (s) {
                case @"IPv4":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        
        /// <summary>
        /// Reads H264 settings: GovLength as Int32 and H264Profile through Read71_H264Profile.
        /// Attributes and unknown children are reported, not stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.H264Configuration Read72_H264Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType)
                            == (object)(null))) {
                }
                else {
                    if (((object)(xsiType.Name) != (object)(id27_H264Configuration) 
                                || (object)(xsiType.Namespace) != (object)(id6_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.H264Configuration o;
            o = new Ion.Services.Web.OnVif.Common.H264Configuration();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // An empty H264 element leaves GovLength and H264Profile at their defaults.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id28_GovLength) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[0] == false))) {
                        // GovLength text "30" becomes 30. An empty GovLength element throws,
                        // because empty text is not a valid Int32.
                        o.GovLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id29_H264Profile) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[1] == false))) {
                        string tmp60 = Reader.ReadElementString();
                        // Profile text is not trimmed before the switch, so whitespace around it
                        // makes the match fail.
                        o.H264Profile = Read71_H264Profile(tmp60);
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schema:H264Profile");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schema:H264Profile");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Accepts exactly Baseline, Main, Extended or High; any other text throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.H264Profile Read71_H264Profile(string s) {
            switch (s) {
                case @"Baseline":
                    return Ion.Services.Web.OnVif.Common.H264Profile.Baseline;
                case @"Main":
                    return Ion.Services.Web.OnVif.Common.H264Profile.Main;
                case @"Extended":
                    return Ion.Services.Web.OnVif.Common.H264Profile.Extended;
                case @"High":
                    return Ion.Services.Web.OnVif.Common.H264Profile.High;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.H264Profile));
            }
        }
        
        /// <summary>
        /// Mirrors the H264 reader but maps Mpeg4Profile through Read69_Mpeg4Profile, using the
        /// same GovLength name field.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Mpeg4Configuration Read70_Mpeg4Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType)
                            == (object)(null))) {
                }
                else {
                    if (((object)(xsiType.Name) != (object)(id30_Mpeg4Configuration) 
                                || (object)(xsiType.Namespace) != (object)(id6_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Mpeg4Configuration o;
            o = new Ion.Services.Web.OnVif.Common.Mpeg4Configuration();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id28_GovLength) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[0] == false))) {
                        o.GovLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id31_Mpeg4Profile) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[1] == false))) {
                        string tmp61 = Reader.ReadElementString();
                        // As with H264Profile, the raw element text goes to the switch untrimmed.
                        o.Mpeg4Profile = Read69_Mpeg4Profile(tmp61);
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schema:Mpeg4Profile");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schema:Mpeg4Profile");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Only SP and ASP are accepted, case-sensitively.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Mpeg4Profile Read69_Mpeg4Profile(string s) {
            switch (s) {
                case @"SP":
                    return Ion.Services.Web.OnVif.Common.Mpeg4Profile.SP;
                case @"ASP":
                    return Ion.Services.Web.OnVif.Common.Mpeg4Profile.ASP;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Mpeg4Profile));
            }
        }
        
        /// <summary>
        /// Reads the three Int32 rate-control limits. A limit that is absent keeps its default
        /// value, and repeated limits after the first are reported and skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoRateControl Read68_VideoRateControl(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType)
                            == (object)(null))) {
                }
                else {
                    if (((object)(xsiType.Name) != (object)(id32_VideoRateControl) 
                                || (object)(xsiType.Namespace) != (object)(id6_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoRateControl o;
            o = new Ion.Services.Web.OnVif.Common.VideoRateControl();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id33_FrameRateLimit) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[0] == false))) {
                        // FrameRateLimit "25" becomes 25. Negative values parse and are stored,
                        // since no range is enforced here.
                        o.FrameRateLimit = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id34_EncodingInterval) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[1] == false))) {
                        o.EncodingInterval = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(id35_BitrateLimit) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[2] == false))) {
                        o.BitrateLimit = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:FrameRateLimit, http://www.onvif.org/ver10/schema:EncodingInterval, http://www.onvif.org/ver10/schema:BitrateLimit");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:FrameRateLimit, http://www.onvif.org/ver10/schema:EncodingInterval, http://www.onvif.org/ver10/schema:BitrateLimit");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads Width and Height as Int32. For example,
        /// &lt;Width&gt;1920&lt;/Width&gt;&lt;Height&gt;1080&lt;/Height&gt; gives 1920 by 1080, and
        /// a missing child keeps its default.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoResolution Read67_VideoResolution(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType)
                            == (object)(null))) {
                }
                else {
                    if (((object)(xsiType.Name) != (object)(id36_VideoResolution) 
                                || (object)(xsiType.Namespace) != (object)(id6_Item))) {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoResolution o;
            o = new Ion.Services.Web.OnVif.Common.VideoResolution();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if ((IsXmlnsAttribute(Reader.Name) == false)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id37_Width) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[0] == false))) {
                        o.Width = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id38_Height) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (paramsRead[1] == false))) {
                        o.Height = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Accepts exactly JPEG, MPEG4 or H264; any other spelling, including lower case, throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoEncoding Read66_VideoEncoding(string s) {
            switch (s) {
                case @"JPEG":
                    return Ion.Services.Web.OnVif.Common.VideoEncoding.JPEG;
                case @"MPEG4":
                    return Ion.Services.Web.OnVif.Common.VideoEncoding.MPEG4;
                case @"H264":
                    return Ion.Services.Web.OnVif.Common.VideoEncoding.H264;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.VideoEncoding));
            }
        }
        
        /// <summary>
        /// Left empty, so no per-type read callbacks are registered.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Interns every local name and namespace that this reader compares, in the reader's own
        /// NameTable. It must run against the same reader before any Read method. Otherwise the
        /// reference comparisons fail and known elements are treated as unknown or collected as
        /// extras. Each field is assigned once, so the order of these assignments does not matter.
        /// </summary>
        protected override void InitIDs() {
            id23_IPAddress = Reader.NameTable.Add(@"IPAddress");
            id3_Item = Reader.NameTable.Add(@"");
            id14_MPEG4 = Reader.NameTable.Add(@"MPEG4");
            id37_Width = Reader.NameTable.Add(@"Width");
            id20_Port = Reader.NameTable.Add(@"Port");
            id4_Configurations = Reader.NameTable.Add(@"Configurations");
            id32_VideoRateControl = Reader.NameTable.Add(@"VideoRateControl");
            id22_AutoStart = Reader.NameTable.Add(@"AutoStart");
            id16_Multicast = Reader.NameTable.Add(@"Multicast");
            id13_RateControl = Reader.NameTable.Add(@"RateControl");
            id28_GovLength = Reader.NameTable.Add(@"GovLength");
            id18_MulticastConfiguration = Reader.NameTable.Add(@"MulticastConfiguration");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id21_TTL = Reader.NameTable.Add(@"TTL");
            id27_H264Configuration = Reader.NameTable.Add(@"H264Configuration");
            id26_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            id1_Item = Reader.NameTable.Add(@"GetVideoEncoderConfigurationsResponse");
            id5_VideoEncoderConfiguration = Reader.NameTable.Add(@"VideoEncoderConfiguration");
            id8_Name = Reader.NameTable.Add(@"Name");
            id25_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            id34_EncodingInterval = Reader.NameTable.Add(@"EncodingInterval");
            id33_FrameRateLimit = Reader.NameTable.Add(@"FrameRateLimit");
            id30_Mpeg4Configuration = Reader.NameTable.Add(@"Mpeg4Configuration");
            id11_Resolution = Reader.NameTable.Add(@"Resolution");
            id7_token = Reader.NameTable.Add(@"token");
            id36_VideoResolution = Reader.NameTable.Add(@"VideoResolution");
            id17_SessionTimeout = Reader.NameTable.Add(@"SessionTimeout");
            id24_Type = Reader.NameTable.Add(@"Type");
            id31_Mpeg4Profile = Reader.NameTable.Add(@"Mpeg4Profile");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id29_H264Profile = Reader.NameTable.Add(@"H264Profile");
            id38_Height = Reader.NameTable.Add(@"Height");
            id15_H264 = Reader.NameTable.Add(@"H264");
            id9_UseCount = Reader.NameTable.Add(@"UseCount");
            id10_Encoding = Reader.NameTable.Add(@"Encoding");
            id19_Address = Reader.NameTable.Add(@"Address");
            id12_Quality = Reader.NameTable.Add(@"Quality");
            id35_BitrateLimit = Reader.NameTable.Add(@"BitrateLimit");
        }
    }
}
