/*
 * Turns the XML of an ONVIF media GetVideoEncoderConfigurationResponse into objects, using the
 * XmlSerializationReader machinery from System.Xml.Serialization. Read75_Item is the entry point.
 * It checks the root element and hands off to Read74_Item, which reads the single Configuration
 * child through Read73_VideoEncoderConfiguration. That method descends into helpers for
 * resolution, rate control, MPEG-4, H.264 and multicast settings, and the multicast helper in turn
 * reads an IP address. Each element reader walks the attributes first and then loops over the
 * child elements, matching names by reference against strings that InitIDs put into the reader's
 * NameTable, so InitIDs must run before any Read method. Small switches turn encoding, profile and
 * address-type text into enum values.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoEncoderConfigurationResponse {
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System;
    
    
    /// <summary>
    /// Holds one atomized string for each element name, attribute name, type name or namespace it
    /// must recognise. The base class supplies Reader, Document and the unknown-node and array
    /// helpers used below.
    /// </summary>
    public class XmlSerializationReaderGetVideoEncoderConfigurationResponse : System.Xml.Serialization.XmlSerializationReader {

        /// <summary>
        /// Each id field is set once in InitIDs to the NameTable instance of a name or namespace.
        /// The Read methods compare Reader.LocalName and Reader.NamespaceURI to these fields by
        /// object reference, which only works because the reader hands back strings atomized in
        /// that same table.
        /// </summary>
        private string id23_IPAddress;

        private string id3_Item;

        private string id4_Configuration;

        private string id7_token;

        private string id20_Port;

        private string id37_Width;

        private string id32_VideoRateControl;

        private string id22_AutoStart;

        private string id14_MPEG4;

        private string id13_RateControl;

        private string id28_GovLength;

        private string id18_MulticastConfiguration;

        /// <summary>
        /// Media WSDL namespace, which both the root element and its Configuration child must
        /// carry.
        /// </summary>
        private string id2_Item;

        private string id21_TTL;

        private string id27_H264Configuration;

        private string id26_IPv6Address;

        /// <summary>
        /// Root element name that Read75_Item requires.
        /// </summary>
        private string id1_Item;

        private string id5_VideoEncoderConfiguration;

        private string id8_Name;

        private string id25_IPv4Address;

        private string id34_EncodingInterval;

        private string id33_FrameRateLimit;

        private string id30_Mpeg4Configuration;

        private string id11_Resolution;

        private string id35_BitrateLimit;

        private string id36_VideoResolution;

        private string id17_SessionTimeout;

        private string id24_Type;

        private string id31_Mpeg4Profile;

        /// <summary>
        /// ONVIF schema namespace, required for every element inside Configuration and for each
        /// xsi:type checked below it.
        /// </summary>
        private string id6_Item;

        private string id29_H264Profile;

        private string id38_Height;

        private string id15_H264;

        private string id9_UseCount;

        private string id10_Encoding;

        private string id19_Address;

        private string id16_Multicast;

        private string id12_Quality;

        /// <summary>
        /// Returns the response object, or null when the reader is not on an element after skipping
        /// to content. An element with any other name or namespace throws instead of being skipped,
        /// for example a root named GetVideoEncoderConfigurationsResponse.
        /// </summary>
        public object Read75_Item() {
            object o;
            // MoveToContent skips whitespace, comments and processing instructions so that the
            // check below sees the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(id1_Item) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read74_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content, such as the end of input, is reported with the expected
                // qualified name and gives a null result rather than an exception.
                UnknownNode(null, "http://www.onvif.org/ver10/media/wsdl:GetVideoEncoderConfigurationResponse");
                o = null;
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads the root element into a new GetVideoEncoderConfigurationResponse, keeping only a
        /// Configuration child in the media WSDL namespace. Every call in this class passes false
        /// for both flags, so ReadNull and GetXsiType are not reached from here.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            // When checkType is set, an xsi:type other than the expected qualified name stops the
            // read with an exception instead of building the wrong object.
            if (((checkType && !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(id3_Item) || (object)(xsiType.Namespace) != (object)(id2_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse o = new Ion.Services.Web.OnVif.Media.GetVideoEncoderConfigurationResponse();
            // One flag for the only member. Once it is set, a second Configuration element no
            // longer matches and falls to UnknownNode, so the first one wins.
            System.Boolean[] paramsRead = new System.Boolean[1];
            // This type stores no attributes, so every attribute other than a namespace
            // declaration is passed to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Moves back from the last attribute to the element, so that IsEmptyElement and
            // ReadStartElement act on the element itself.
            Reader.MoveToElement();
            // A self-closing root such as <GetVideoEncoderConfigurationResponse/> has no end tag
            // to read, so it is skipped and the object returns with Configuration left null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            // Steps past the start tag into the children.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // Loop counters for CheckReaderCount, which throws when an iteration ends without the
            // reader having moved. This keeps a node the loop cannot consume from spinning it
            // forever.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Runs until the parent's end tag. It also stops on None at the end of input, so a
            // truncated document ends the loop instead of looping.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id4_Configuration) && (object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.@Configuration = Read73_VideoEncoderConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        // Handles elements with another name or namespace and a repeated
                        // Configuration. The string lists what was expected, for the unknown-node
                        // report.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configuration");
                    }
                }
                else {
                    // Text and other non-element nodes between the children are handled the same
                    // way.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configuration");
                }
                // Each branch leaves the reader after the node it handled, and MoveToContent then
                // skips whitespace before the loop test.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the root end tag, leaving the reader on whatever follows.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a VideoEncoderConfiguration. The token attribute and ten known child elements map
        /// to properties, while unrecognised attributes and elements are kept as XML in AnyAttr and
        /// Any rather than dropped. Children may appear in any order, and each known one is taken
        /// only once.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration Read73_VideoEncoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(id5_VideoEncoderConfiguration) || (object)(xsiType.Namespace) != (object)(id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration o = new Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration();
            // a_9/ai_9 collect extra child elements and a_12/ai_12 collect extra attributes. In
            // each pair the array may be over-allocated and the integer counts the slots actually
            // filled.
            System.Xml.XmlElement[] a_9 = null;
            int ai_9 = 0;
            System.Xml.XmlAttribute[] a_12 = null;
            int ai_12 = 0;
            // Index 2 is used by the token attribute, so the element branches use indexes 0, 1 and
            // 3 to 10.
            System.Boolean[] paramsRead = new System.Boolean[13];
            while (Reader.MoveToNextAttribute()) {
                // The token attribute is matched by local name together with its namespace,
                // compared against id3_Item. An attribute with that local name in a different
                // namespace goes to the extra list instead.
                if ((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(id7_token) && (object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    // The attribute value is stored as it is, without trimming.
                    o.@token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the current attribute into an XmlAttribute.
                    // ParseWsdlArrayType lets the base class handle a WSDL arrayType attribute
                    // before the attribute is stored.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns the same array while index ai_12 fits and a larger
                    // copy otherwise. With three extra attributes, ai_12 ends at 3 while the
                    // buffer may still be longer.
                    a_12 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_12, ai_12, typeof(System.Xml.XmlAttribute))));
                    a_12[ai_12++] = attr;
                }
            }
            // ShrinkArray trims each buffer to its count. Because the nullable flag is true, a
            // buffer that was never allocated comes back as null, so a configuration with no
            // extras has null Any and AnyAttr rather than empty arrays.
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_9, ai_9, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_12, ai_12, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element carries only attributes. After skipping it, the extras
            // gathered so far are stored and the object returns with every child-element property
            // as newly constructed.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_12, ai_12, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_9, ai_9, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id8_Name) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // ReadElementString returns the element's text and moves past its end tag;
                        // it throws if the element has child elements.
                        o.@Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id9_UseCount) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // XmlConvert.ToInt32 parses XSD int text. "3" gives 3, while "3.0" or
                        // "2147483648" throws and aborts the whole read.
                        o.@UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(id10_Encoding) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // The element text goes through Read66_VideoEncoding, so only the exact
                        // strings JPEG, MPEG4 and H264 are accepted.
                        o.@Encoding = Read66_VideoEncoding(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((!paramsRead[4] 
                                && ((object)(Reader.LocalName) == (object)(id11_Resolution) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Nested complex children are handed to their own readers, which consume
                        // the whole child, end tag included, before control comes back here.
                        o.@Resolution = Read67_VideoResolution(false, false);
                        paramsRead[4] = true;
                    }
                    else if ((!paramsRead[5] 
                                && ((object)(Reader.LocalName) == (object)(id12_Quality) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // XmlConvert.ToSingle follows XSD float rules, so "4.5" gives 4.5f, and
                        // the literals INF, -INF and NaN are accepted too.
                        o.@Quality = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if ((!paramsRead[6] 
                                && ((object)(Reader.LocalName) == (object)(id13_RateControl) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@RateControl = Read68_VideoRateControl(false, false);
                        paramsRead[6] = true;
                    }
                    else if ((!paramsRead[7] 
                                && ((object)(Reader.LocalName) == (object)(id14_MPEG4) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // MPEG4 and H264 are read independently. Both may be present whatever
                        // Encoding says, since nothing here checks them against each other.
                        o.@MPEG4 = Read70_Mpeg4Configuration(false, false);
                        paramsRead[7] = true;
                    }
                    else if ((!paramsRead[8] 
                                && ((object)(Reader.LocalName) == (object)(id15_H264) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@H264 = Read72_H264Configuration(false, false);
                        paramsRead[8] = true;
                    }
                    else if ((!paramsRead[9] 
                                && ((object)(Reader.LocalName) == (object)(id16_Multicast) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@Multicast = Read5_MulticastConfiguration(false, false);
                        paramsRead[9] = true;
                    }
                    else if ((!paramsRead[10] 
                                && ((object)(Reader.LocalName) == (object)(id17_SessionTimeout) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // CollapseWhitespace trims surrounding whitespace, so " PT60S " is stored
                        // as "PT60S". The value stays a string and is not parsed as a duration.
                        o.@SessionTimeout = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[10] = true;
                    }
                    else {
                        // Any other element, including a repeat of a known element already read,
                        // is read whole by ReadXmlNode and appended to the Any buffer, so it is
                        // kept in the object.
                        a_9 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_9, ai_9, typeof(System.Xml.XmlElement))));
                        a_9[ai_9++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element nodes, such as stray text, are reported with the list of element
                    // names this type expects.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCou" +
                            "nt, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema" +
                            ":Resolution, http://www.onvif.org/ver10/schema:Quality, http://www.onvif.org/ver" +
                            "10/schema:RateControl, http://www.onvif.org/ver10/schema:MPEG4, http://www.onvif" +
                            ".org/ver10/schema:H264, http://www.onvif.org/ver10/schema:Multicast, http://www" +
                            ".onvif.org/ver10/schema:SessionTimeout");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Extras are stored again after the loop because the elements collected inside it were
            // not yet in the arrays assigned before the empty-element check.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_12, ai_12, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_9, ai_9, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads Address, Port, TTL and AutoStart. Like the video encoder reader, it keeps unknown
        /// attributes in AnyAttr and unknown child elements in Any. This type has no attribute of
        /// its own, so every attribute other than a namespace declaration counts as an extra.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read5_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(id18_MulticastConfiguration) || (object)(xsiType.Namespace) != (object)(id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_5 = null;
            int ai_5 = 0;
            System.Xml.XmlAttribute[] a_8 = null;
            int ai_8 = 0;
            System.Boolean[] paramsRead = new System.Boolean[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_8 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_8, ai_8, typeof(System.Xml.XmlAttribute))));
                    a_8[ai_8++] = attr;
                }
            }
            // Same early store-and-shrink step as in Read73_VideoEncoderConfiguration, so an empty
            // element returns with its extra attributes already attached.
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_5, ai_5, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8, ai_8, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8, ai_8, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_5, ai_5, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id19_Address) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // The address is a nested element, read by Read4_IPAddress.
                        o.@Address = Read4_IPAddress(false, false);
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id20_Port) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Port and TTL are parsed as 32-bit signed ints with no range check here,
                        // so a Port of 70000 or a negative TTL is stored as given.
                        o.@Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(id21_TTL) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(id22_AutoStart) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0 after trimming, so " 1
                        // " gives true, while "True" or "yes" throws.
                        o.@AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        // Unknown or repeated child elements are kept in the Any buffer.
                        a_5 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_5, ai_5, typeof(System.Xml.XmlElement))));
                        a_5[ai_5++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:P" +
                            "ort, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:Au" +
                            "toStart");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // This final assignment includes the elements gathered in the loop; an element with no
            // extras keeps null for both properties.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8, ai_8, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_5, ai_5, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the address kind and the IPv4 or IPv6 text into an IPAddress. Unlike the two
        /// configuration readers it keeps nothing unknown: stray attributes and elements go to
        /// UnknownNode and are not stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read4_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(id23_IPAddress) || (object)(xsiType.Namespace) != (object)(id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPAddress o = new Ion.Services.Web.OnVif.Common.IPAddress();
            System.Boolean[] paramsRead = new System.Boolean[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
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
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id24_Type) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Type text must be exactly IPv4 or IPv6 for Read3_IPType, so "ipv4"
                        // throws.
                        o.@Type = Read3_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id25_IPv4Address) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Addresses are only trimmed, not checked as addresses. Nothing checks
                        // that the filled field agrees with Type or that only one of the two is
                        // present.
                        o.@IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(id26_IPv6Address) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        // Unknown or repeated elements are reported and then lost, since this type
                        // has no Any property to hold them.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv" +
                                "4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv" +
                            "4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps element text to IPType with an exact, case-sensitive match. Any other text,
        /// including text with surrounding whitespace such as " IPv4", throws through
        /// CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPType Read3_IPType(string s) {
            switch (s) {
                case "IPv4":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case "IPv6":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        
        /// <summary>
        /// Reads GovLength and H264Profile into an H264Configuration. Other attributes and elements
        /// are reported and discarded, and an empty element leaves both properties as newly
        /// constructed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.H264Configuration Read72_H264Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(id27_H264Configuration) || (object)(xsiType.Namespace) != (object)(id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.H264Configuration o = new Ion.Services.Web.OnVif.Common.H264Configuration();
            System.Boolean[] paramsRead = new System.Boolean[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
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
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id28_GovLength) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // GovLength is taken as a plain int, so 30 stays 30, and zero or negative
                        // values are not rejected here.
                        o.@GovLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id29_H264Profile) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // The profile text must be one of the four names in Read71_H264Profile.
                        o.@H264Profile = Read71_H264Profile(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schem" +
                                "a:H264Profile");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schem" +
                            "a:H264Profile");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Case-sensitive map from profile text to H264Profile; "high" or "High " throws through
        /// CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.H264Profile Read71_H264Profile(string s) {
            switch (s) {
                case "Baseline":
                    return Ion.Services.Web.OnVif.Common.H264Profile.Baseline;
                case "Main":
                    return Ion.Services.Web.OnVif.Common.H264Profile.Main;
                case "Extended":
                    return Ion.Services.Web.OnVif.Common.H264Profile.Extended;
                case "High":
                    return Ion.Services.Web.OnVif.Common.H264Profile.High;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.H264Profile));
            }
        }
        
        /// <summary>
        /// Same shape as the H.264 reader, with GovLength parsed as an int and Mpeg4Profile
        /// converted by Read69_Mpeg4Profile. Unknown nodes are reported and dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Mpeg4Configuration Read70_Mpeg4Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(id30_Mpeg4Configuration) || (object)(xsiType.Namespace) != (object)(id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Mpeg4Configuration o = new Ion.Services.Web.OnVif.Common.Mpeg4Configuration();
            System.Boolean[] paramsRead = new System.Boolean[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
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
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // id28_GovLength is the same name instance the H.264 reader uses. Each reader
                    // compares it only among its own element's children, so the two never clash.
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id28_GovLength) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@GovLength = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id31_Mpeg4Profile) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@Mpeg4Profile = Read69_Mpeg4Profile(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schem" +
                                "a:Mpeg4Profile");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schem" +
                            "a:Mpeg4Profile");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Accepts only SP and ASP in exact case; any other text throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Mpeg4Profile Read69_Mpeg4Profile(string s) {
            switch (s) {
                case "SP":
                    return Ion.Services.Web.OnVif.Common.Mpeg4Profile.SP;
                case "ASP":
                    return Ion.Services.Web.OnVif.Common.Mpeg4Profile.ASP;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.Mpeg4Profile));
            }
        }
        
        /// <summary>
        /// Reads the three rate-control limits as ints into a VideoRateControl. A missing element
        /// leaves that property as the new object has it, and unknown nodes are reported and
        /// dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoRateControl Read68_VideoRateControl(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(id32_VideoRateControl) || (object)(xsiType.Namespace) != (object)(id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoRateControl o = new Ion.Services.Web.OnVif.Common.VideoRateControl();
            System.Boolean[] paramsRead = new System.Boolean[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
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
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id33_FrameRateLimit) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // Each limit goes through XmlConvert.ToInt32, so "25" becomes 25, and a
                        // fractional "12.5" throws rather than rounding.
                        o.@FrameRateLimit = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id34_EncodingInterval) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@EncodingInterval = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(id35_BitrateLimit) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@BitrateLimit = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:FrameRateLimit, http://www.onvif.org/ver10/s" +
                                "chema:EncodingInterval, http://www.onvif.org/ver10/schema:BitrateLimit");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:FrameRateLimit, http://www.onvif.org/ver10/s" +
                            "chema:EncodingInterval, http://www.onvif.org/ver10/schema:BitrateLimit");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads Width and Height as ints into a VideoResolution, in either order. With
        /// &lt;Width&gt;1280&lt;/Width&gt;&lt;Height&gt;720&lt;/Height&gt; the result has Width
        /// 1280 and Height 720. A second Width element is reported and ignored, so the first value
        /// stays.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoResolution Read67_VideoResolution(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((object)(xsiType.Name) != (object)(id36_VideoResolution) || (object)(xsiType.Namespace) != (object)(id6_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoResolution o = new Ion.Services.Web.OnVif.Common.VideoResolution();
            System.Boolean[] paramsRead = new System.Boolean[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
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
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id37_Width) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@Width = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id38_Height) && (object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.@Height = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:He" +
                                "ight");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:He" +
                            "ight");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps Encoding text to VideoEncoding. Only JPEG, MPEG4 and H264 in exact case are
        /// accepted, so "H.264" throws and ends the read.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoEncoding Read66_VideoEncoding(string s) {
            switch (s) {
                case "JPEG":
                    return Ion.Services.Web.OnVif.Common.VideoEncoding.JPEG;
                case "MPEG4":
                    return Ion.Services.Web.OnVif.Common.VideoEncoding.MPEG4;
                case "H264":
                    return Ion.Services.Web.OnVif.Common.VideoEncoding.H264;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.VideoEncoding));
            }
        }
        
        /// <summary>
        /// Left empty, so no type callbacks are registered with the base class.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace used in the Read methods to the reader's NameTable and
        /// keeps the returned instance. Add returns the existing instance when the string is
        /// already present, so the fields match Reader.LocalName and NamespaceURI by reference.
        /// This must run before any Read method; with the fields still null, no name comparison
        /// succeeds and Read75_Item throws on the root.
        /// </summary>
        protected override void InitIDs() {
            id23_IPAddress = Reader.NameTable.Add("IPAddress");
            id3_Item = Reader.NameTable.Add("");
            id4_Configuration = Reader.NameTable.Add("Configuration");
            id7_token = Reader.NameTable.Add("token");
            id20_Port = Reader.NameTable.Add("Port");
            id37_Width = Reader.NameTable.Add("Width");
            id32_VideoRateControl = Reader.NameTable.Add("VideoRateControl");
            id22_AutoStart = Reader.NameTable.Add("AutoStart");
            id14_MPEG4 = Reader.NameTable.Add("MPEG4");
            id13_RateControl = Reader.NameTable.Add("RateControl");
            id28_GovLength = Reader.NameTable.Add("GovLength");
            id18_MulticastConfiguration = Reader.NameTable.Add("MulticastConfiguration");
            // Namespace of the response element and its Configuration child.
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            id21_TTL = Reader.NameTable.Add("TTL");
            id27_H264Configuration = Reader.NameTable.Add("H264Configuration");
            id26_IPv6Address = Reader.NameTable.Add("IPv6Address");
            id1_Item = Reader.NameTable.Add("GetVideoEncoderConfigurationResponse");
            id5_VideoEncoderConfiguration = Reader.NameTable.Add("VideoEncoderConfiguration");
            id8_Name = Reader.NameTable.Add("Name");
            id25_IPv4Address = Reader.NameTable.Add("IPv4Address");
            id34_EncodingInterval = Reader.NameTable.Add("EncodingInterval");
            id33_FrameRateLimit = Reader.NameTable.Add("FrameRateLimit");
            id30_Mpeg4Configuration = Reader.NameTable.Add("Mpeg4Configuration");
            id11_Resolution = Reader.NameTable.Add("Resolution");
            id35_BitrateLimit = Reader.NameTable.Add("BitrateLimit");
            id36_VideoResolution = Reader.NameTable.Add("VideoResolution");
            id17_SessionTimeout = Reader.NameTable.Add("SessionTimeout");
            id24_Type = Reader.NameTable.Add("Type");
            id31_Mpeg4Profile = Reader.NameTable.Add("Mpeg4Profile");
            // Namespace of every element inside the configuration.
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id29_H264Profile = Reader.NameTable.Add("H264Profile");
            id38_Height = Reader.NameTable.Add("Height");
            id15_H264 = Reader.NameTable.Add("H264");
            id9_UseCount = Reader.NameTable.Add("UseCount");
            id10_Encoding = Reader.NameTable.Add("Encoding");
            id19_Address = Reader.NameTable.Add("Address");
            id16_Multicast = Reader.NameTable.Add("Multicast");
            id12_Quality = Reader.NameTable.Add("Quality");
        }
    }
}
