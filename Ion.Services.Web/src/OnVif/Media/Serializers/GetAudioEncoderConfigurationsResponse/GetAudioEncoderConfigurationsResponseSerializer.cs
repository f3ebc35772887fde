/*
 * Reads a GetAudioEncoderConfigurationsResponse from XML and connects that reader, together with a
 * paired writer, to the XmlSerializer infrastructure. Reading descends from Read75_Item through
 * Read74_Item, which collects repeated Configurations elements into an array. From there it goes
 * to Read73_AudioEncoderConfiguration, Read4_MulticastConfiguration and Read3_IPAddress, and each
 * one consumes exactly its own element before returning to its caller. Every name check compares
 * against strings that InitIDs stores, so those fields must be filled before any read.
 * GetAudioEncoderConfigurationsResponseSerializer sends Serialize and Deserialize to the writer
 * and reader entry methods. XmlSerializerContract exposes the same pieces for lookup by type.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioEncoderConfigurationsResponse {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Holds one field per element, attribute, type or namespace name it recognises. All of them
    /// are filled by InitIDs from the reader's name table.
    /// </summary>
    public class XmlSerializationReaderGetAudioEncoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        private string id7_token;
        
        private string id17_Port;
        
        private string id5_AudioEncoderConfiguration;
        
        private string id20_IPAddress;
        
        private string id16_Address;
        
        private string id14_SessionTimeout;
        
        /// <summary>
        /// id1_Item holds the root element name. It is paired with id2_Item, the media namespace,
        /// to recognise the document root.
        /// </summary>
        private string id1_Item;
        
        private string id15_MulticastConfiguration;
        
        private string id21_Type;
        
        private string id10_Encoding;
        
        private string id3_Item;
        
        private string id2_Item;
        
        private string id4_Configurations;
        
        private string id12_SampleRate;
        
        private string id11_Bitrate;
        
        private string id8_Name;
        
        private string id9_UseCount;
        
        private string id22_IPv4Address;
        
        private string id18_TTL;
        
        private string id19_AutoStart;
        
        private string id13_Multicast;
        
        private string id23_IPv6Address;
        
        private string id6_Item;
        
        /// <summary>
        /// Accepts only a GetAudioEncoderConfigurationsResponse element in the media namespace as
        /// the root, and any other element name throws. A non-element node, such as end of input,
        /// goes to UnknownNode, and null is returned.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference equality is enough here because LocalName and NamespaceURI come from
                // the same name table that InitIDs used, so equal names are the same string
                // instance.
                if (((object)(Reader.LocalName) == (object)(id1_Item) 
                            && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read74_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver10/media/wsdl:GetAudioEncoderConfigurationsResponse" +
                        "");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Called with isNullable and checkType both false, so no xsi:nil or xsi:type is consulted
        /// on this path.
        /// </summary>
        private Web.OnVif.Media.GetAudioEncoderConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) == null) 
                        || ((((object)(xsiType.Name) == (object)(id3_Item)) 
                        && ((object)(xsiType.Namespace) == (object)(id2_Item))))) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Media.GetAudioEncoderConfigurationsResponse o;
            o = new Media.GetAudioEncoderConfigurationsResponse();
            Common.AudioEncoderConfiguration[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[1];
            // The response element defines no attributes of its own, so every attribute except
            // namespace declarations is reported to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing response yields no configurations. Because a_3 is still null and
            // ShrinkArray is called with isNullable true, Configurations ends up null rather than
            // an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Configurations = ((Common.AudioEncoderConfiguration[])(ShrinkArray(a_3, ca_3, typeof(Common.AudioEncoderConfiguration), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters let CheckReaderCount stop the loop if an iteration leaves the reader
            // where it was, instead of spinning forever.
            int whileIterations_3 = 0;
            int readerCount_3 = ReaderCount;
            while (((int)(Reader.NodeType) != (int)(System.Xml.XmlNodeType.EndElement)) 
                        && ((int)(Reader.NodeType) != (int)(System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(id4_Configurations) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        // EnsureArrayIndex grows a_3 whenever ca_3 reaches its length, so after
                        // three Configurations ca_3 is 3 while a_3 may be longer.
                        a_3 = ((Common.AudioEncoderConfiguration[])(EnsureArrayIndex(a_3, ca_3, typeof(Common.AudioEncoderConfiguration))));
                        a_3[ca_3++] = Read73_AudioEncoderConfiguration(false, false);
                    }
                    else {
                        // Any child with a different name or namespace is reported with the
                        // expected name as a hint and is not added to the array.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_3, ref readerCount_3);
            }
            // ShrinkArray trims the buffer to ca_3 entries. For example, a buffer longer than 3
            // that holds three configurations becomes an array of exactly 3.
            o.Configurations = ((Common.AudioEncoderConfiguration[])(ShrinkArray(a_3, ca_3, typeof(Common.AudioEncoderConfiguration), true)));
            // Consuming the closing tag here leaves the reader just after the response element for
            // the caller.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds one AudioEncoderConfiguration from the element under the reader and returns with
        /// the reader past its end tag.
        /// </summary>
        private Web.OnVif.Common.AudioEncoderConfiguration Read73_AudioEncoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) == null) 
                        || ((((object)(xsiType.Name) == (object)(id5_AudioEncoderConfiguration)) 
                        && ((object)(xsiType.Namespace) == (object)(id6_Item))))) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Common.AudioEncoderConfiguration o;
            o = new Common.AudioEncoderConfiguration();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            // Each member has one flag: index 2 is the token attribute, and indexes 0, 1 and 3 to
            // 7 are the child elements. Once a flag is set, a repeat of that member falls through
            // to the next branch.
            bool[] paramsRead = new bool[10];
            while (Reader.MoveToNextAttribute()) {
                // Only the first token attribute is stored. A later one, and every other attribute
                // except namespace declarations, is read as an XmlAttribute node into a_4 for
                // AnyAttr.
                if (!paramsRead[2] && (object)(Reader.LocalName) == (object)(id7_token) && (object)(Reader.NamespaceURI) == (object)(id3_Item)) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_4 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute))));
                    a_4[ca_4++] = attr;
                }
            }
            // Any and AnyAttr are set before the element's content is read so the object is
            // complete on every exit path. Both later exits assign them again from the same
            // buffers.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element has no children, so only the attributes gathered above are
            // kept.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_5 = 0;
            int readerCount_5 = ReaderCount;
            while (((int)(Reader.NodeType) != (int)(System.Xml.XmlNodeType.EndElement)) 
                        && ((int)(Reader.NodeType) != (int)(System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Children may come in any order, and each known name is taken once. For
                    // example, a second <Name> finds paramsRead[0] already true, so it falls to
                    // the final else and is kept whole in Any instead of overwriting the first.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id8_Name) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id9_UseCount) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // XmlConvert.ToInt32 throws on text that is not a 32-bit integer, such as
                        // "3.5" or "2147483648", and that aborts the whole read. Bitrate and
                        // SampleRate follow the same rule.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] && ((object)(Reader.LocalName) == (object)(id10_Encoding) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // The element text goes to Read72_AudioEncoding unchanged, so surrounding
                        // whitespace or a different letter case makes it throw.
                        o.Encoding = Read72_AudioEncoding(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)(Reader.LocalName) == (object)(id11_Bitrate) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Bitrate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)(Reader.LocalName) == (object)(id12_SampleRate) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.SampleRate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object)(Reader.LocalName) == (object)(id13_Multicast) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // Multicast is a nested element, so the reader is handed over to
                        // Read4_MulticastConfiguration, which consumes it up to its end tag.
                        o.Multicast = Read4_MulticastConfiguration(false, false);
                        paramsRead[6] = true;
                    }
                    else if (!paramsRead[7] && ((object)(Reader.LocalName) == (object)(id14_SessionTimeout) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // CollapseWhitespace trims the text and reduces inner whitespace runs to
                        // one space. For example, " a  b " becomes "a b".
                        o.SessionTimeout = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else {
                        // Unknown or repeated elements are not reported. They are kept as
                        // XmlElement nodes in a_0 and end up in Any, so the writer can emit them
                        // again.
                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                        a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Only non-element content, such as text between children, reaches UnknownNode
                    // in this method.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount" +
                            ", http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Bitr" +
                            "ate, http://www.onvif.org/ver10/schema:SampleRate, http://www.onvif.org/ver10/sche" +
                            "ma:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_5, ref readerCount_5);
            }
            // The final ShrinkArray calls trim both buffers to the counts read and leave a member
            // null when nothing of that kind appeared.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Follows the same pattern as Read73_AudioEncoderConfiguration, but for the multicast
        /// block. It has no named attribute, so every attribute except namespace declarations lands
        /// in AnyAttr.
        /// </summary>
        private Web.OnVif.Common.MulticastConfiguration Read4_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) == null) 
                        || ((((object)(xsiType.Name) == (object)(id15_MulticastConfiguration)) 
                        && ((object)(xsiType.Namespace) == (object)(id6_Item))))) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Common.MulticastConfiguration o;
            o = new Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            // Only indexes 0 to 3 are used, for Address, Port, TTL and AutoStart in that order.
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_4 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute))));
                    a_4[ca_4++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_6 = 0;
            int readerCount_6 = ReaderCount;
            while (((int)(Reader.NodeType) != (int)(System.Xml.XmlNodeType.EndElement)) 
                        && ((int)(Reader.NodeType) != (int)(System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id16_Address) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // Address is a nested element and is read by Read3_IPAddress, which
                        // consumes it including its end tag.
                        o.Address = Read3_IPAddress(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id17_Port) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(id18_TTL) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)(Reader.LocalName) == (object)(id19_AutoStart) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" after
                        // trimming, and throws on other text such as "True" or "yes".
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        // As in the encoder configuration, any other element or a repeated one is
                        // kept in Any instead of being reported.
                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                        a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port" +
                            ", http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStar" +
                            "t");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_6, ref readerCount_6);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an IPAddress. Unlike the two configuration types, it has no Any or AnyAttr, so
        /// unknown attributes and elements go to UnknownNode instead of being kept.
        /// </summary>
        private Web.OnVif.Common.IPAddress Read3_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)(xsiType) == null) 
                        || ((((object)(xsiType.Name) == (object)(id20_IPAddress)) 
                        && ((object)(xsiType.Namespace) == (object)(id6_Item))))) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Common.IPAddress o;
            o = new Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing Address leaves every member at the value the constructor gave it.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_7 = 0;
            int readerCount_7 = ReaderCount;
            while (((int)(Reader.NodeType) != (int)(System.Xml.XmlNodeType.EndElement)) 
                        && ((int)(Reader.NodeType) != (int)(System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Type must match an IPType name exactly, as Read2_IPType checks. The two
                    // address strings below are whitespace-collapsed, not validated.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id21_Type) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Type = Read2_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id22_IPv4Address) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(id23_IPv6Address) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        // A repeated Type, IPv4Address or IPv6Address lands here and is reported,
                        // so the first occurrence wins.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address" +
                                ", http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address" +
                            ", http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_7, ref readerCount_7);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Case-sensitive, exact match on the element text. "ipv4" or " IPv4" throws through
        /// CreateUnknownConstantException, naming the text and the enum type.
        /// </summary>
        private Common.IPType Read2_IPType(string s) {
            switch (s) {
                case @"IPv4":
                    return Common.IPType.IPv4;
                case @"IPv6":
                    return Common.IPType.IPv6;
                default:
                    throw CreateUnknownConstantException(s, typeof(Common.IPType));
            }
        }
        
        /// <summary>
        /// The text must equal "G711", "G726" or "AAC" exactly, and anything else throws with the
        /// offending text.
        /// </summary>
        private Common.AudioEncoding Read72_AudioEncoding(string s) {
            switch (s) {
                case @"G711":
                    return Common.AudioEncoding.G711;
                case @"G726":
                    return Common.AudioEncoding.G726;
                case @"AAC":
                    return Common.AudioEncoding.AAC;
                default:
                    throw CreateUnknownConstantException(s, typeof(Common.AudioEncoding));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each recognised name and namespace to the reader's name table and keeps the
        /// instance returned. The reference comparisons elsewhere depend on these being the very
        /// strings the reader hands back.
        /// </summary>
        protected override void InitIDs() {
            id7_token = Reader.NameTable.Add(@"token");
            id17_Port = Reader.NameTable.Add(@"Port");
            id5_AudioEncoderConfiguration = Reader.NameTable.Add(@"AudioEncoderConfiguration");
            id20_IPAddress = Reader.NameTable.Add(@"IPAddress");
            id16_Address = Reader.NameTable.Add(@"Address");
            id14_SessionTimeout = Reader.NameTable.Add(@"SessionTimeout");
            id1_Item = Reader.NameTable.Add(@"GetAudioEncoderConfigurationsResponse");
            id15_MulticastConfiguration = Reader.NameTable.Add(@"MulticastConfiguration");
            id21_Type = Reader.NameTable.Add(@"Type");
            id10_Encoding = Reader.NameTable.Add(@"Encoding");
            id3_Item = Reader.NameTable.Add(@"");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id4_Configurations = Reader.NameTable.Add(@"Configurations");
            id12_SampleRate = Reader.NameTable.Add(@"SampleRate");
            id11_Bitrate = Reader.NameTable.Add(@"Bitrate");
            id8_Name = Reader.NameTable.Add(@"Name");
            id9_UseCount = Reader.NameTable.Add(@"UseCount");
            id22_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            id18_TTL = Reader.NameTable.Add(@"TTL");
            id19_AutoStart = Reader.NameTable.Add(@"AutoStart");
            id13_Multicast = Reader.NameTable.Add(@"Multicast");
            id23_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
    
    /// <summary>
    /// Supplies the reader and writer that the concrete serializer below uses. Each call creates a
    /// fresh instance, so no read or write state is shared.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioEncoderConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioEncoderConfigurationsResponse();
        }
    }
    
    public sealed class GetAudioEncoderConfigurationsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement first moves to content, so leading whitespace or a declaration is
        /// skipped. It returns true only for a start element with this exact name and namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAudioEncoderConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The cast requires the writer to come from CreateWriter above. Any other writer type
        /// throws InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioEncoderConfigurationsResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// Returns whatever Read75_Item produced, including null when the root node is not an
        /// element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioEncoderConfigurationsResponse)(reader)).Read75_Item();
        }
    }
    
    /// <summary>
    /// Lets XmlSerializer look these pieces up by type. The three tables share one key built from
    /// the type name and namespace, and they map it to a method name or a serializer instance.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each get returns a new reader, and the Writer property does the same for writers, so
        /// callers never share instances.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioEncoderConfigurationsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioEncoderConfigurationsResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built on first use. If the field was assigned in the meantime, the
                // existing table is kept and the new one is discarded.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                // Uses the same first-use pattern as ReadMethods and maps the same key to the
                // writer's entry method.
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The table holds a single serializer instance, created once and returned on
                    // every later lookup.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioEncoderConfigurationsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            // Exact type match: a class derived from GetAudioEncoderConfigurationsResponse returns
            // false.
            if ((type == typeof(Web.OnVif.Media.GetAudioEncoderConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call for the one supported type, and null for every
        /// other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Web.OnVif.Media.GetAudioEncoderConfigurationsResponse))) {
                return new GetAudioEncoderConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
