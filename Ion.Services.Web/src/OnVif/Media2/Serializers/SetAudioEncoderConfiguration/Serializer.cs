/*
 * Reads a SetAudioEncoderConfiguration request from ONVIF Media2 XML, and the serializer classes
 * further down plug that reader and a matching writer into XmlSerializer. Reading starts at
 * Read84, which checks the root element and then descends through Read83, Read82, Read4 and Read3.
 * Each of these builds one object from the attributes and child elements of the current element
 * and leaves the reader just past its end tag. Names and namespaces are compared by reference
 * against strings that InitIDs adds to the reader's name table, so InitIDs must run before any
 * Read method. XmlSerializerContract exposes the same reader, writer and serializer to callers
 * that look them up by type or by key string.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media2.Serializers.SetAudioEncoderConfiguration {
    using System;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml;
    
    
    
    
    
    
    
    
    
    public class XmlSerializationReaderSetAudioEncoderConfiguration : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idN field holds a name-table string set by InitIDs. The Read methods compare reader
        /// names against these fields by reference, which works because the reader returns names
        /// from that same table.
        /// </summary>
        private string id3_Item;
        
        private string id15_Address;
        
        private string id1_SetAudioEncoderConfiguration;
        
        private string id17_TTL;
        
        private string id7_token;
        
        private string id18_AutoStart;
        
        private string id8_Name;
        
        private string id20_Type;
        
        private string id21_IPv4Address;
        
        private string id22_IPv6Address;
        
        private string id14_MulticastConfiguration;
        
        private string id12_Bitrate;
        
        private string id13_SampleRate;
        
        private string id2_Item;
        
        private string id5_AudioEncoder2Configuration;
        
        private string id16_Port;
        
        private string id4_Configuration;
        
        private string id6_Item;
        
        private string id9_UseCount;
        
        private string id10_Encoding;
        
        private string id19_IPAddress;
        
        private string id11_Multicast;

        /// <summary>
        /// Returns null without throwing when the reader is not on an element, for instance at end
        /// of input, after reporting the node through UnknownNode. On an element, any name other
        /// than SetAudioEncoderConfiguration in the Media2 namespace throws.
        /// </summary>
        public object Read84_SetAudioEncoderConfiguration() {
            object o = null;
            // MoveToContent skips the XML declaration, comments and whitespace, so the check below
            // sees the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_SetAudioEncoderConfiguration) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = Read83_SetAudioEncoderConfiguration(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver20/media/wsdl:SetAudioEncoderConfiguration");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Because isNullable is false, xsi:nil is never consulted here. Because checkType is true,
        /// an xsi:type, if present, must match the id3_Item and id2_Item pair, or an exception is
        /// thrown.
        /// </summary>
        private Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration Read83_SetAudioEncoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration o;
            o = new Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration();
            // Holds one slot for the single known child, so a second Configuration element is not
            // read again but reported as unknown.
            bool[] paramsRead = new bool[1];
            // The request type has no attributes of its own, so every attribute that is not a
            // namespace declaration is reported as unknown.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Moves back from the attributes to the element, so IsEmptyElement and
            // ReadStartElement see the start tag.
            Reader.MoveToElement();
            // An empty request element gives an object whose Configuration stays null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // Snapshot passed to CheckReaderCount on each pass, letting the base reader detect a
            // loop that no longer advances the reader.
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Configuration is matched in the Media2 namespace, and its content is read by
                    // Read82 with type checking on.
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id4_Configuration) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.Configuration = Read82_AudioEncoder2Configuration(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver20/media/wsdl:Configuration");
                    }
                }
                else {
                    // Text or other non-element content directly inside the request is reported,
                    // not stored.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver20/media/wsdl:Configuration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag, so the caller's reader sits on whatever follows this
            // element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Its fields come from the ver10 schema namespace (id6_Item), while the parent element is
        /// in Media2. The paramsRead slots are: 0 Name, 1 UseCount, 2 token, 3 Encoding, 4
        /// Multicast, 5 Bitrate, 6 SampleRate. Children may come in any order, and an element that
        /// is not the first occurrence of a known one is kept in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration Read82_AudioEncoder2Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id5_AudioEncoder2Configuration)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration o;
            o = new Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration();
            // Growable buffers for unmatched child elements and attributes. EnsureArrayIndex
            // enlarges a buffer when the count reaches its length, and ShrinkArray trims it to the
            // count before it is stored on the object.
            global::System.Xml.XmlElement[] paramsReadTmp2 = null;
            int paramsReadTmp2Count = 0;
            global::System.Xml.XmlAttribute[] paramsReadTmp3 = null;
            int paramsReadTmp3Count = 0;
            bool[] paramsRead = new bool[9];
            while (Reader.MoveToNextAttribute()) {
                // token is taken only from an attribute in the id3_Item namespace, and only on its
                // first occurrence. Any other non-xmlns attribute, including a repeated token, is
                // appended to AnyAttr.
                if (((paramsRead[2] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id7_token)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        // Document.ReadNode copies the current attribute into a standalone
                        // XmlAttribute that stays valid after the reader moves on.
                        // ParseWsdlArrayType only affects an attribute that is a WSDL arrayType.
                        System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        ParseWsdlArrayType(attr);
                        paramsReadTmp3 = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(paramsReadTmp3, paramsReadTmp3Count, typeof(global::System.Xml.XmlAttribute))));
                        paramsReadTmp3[paramsReadTmp3Count++] = attr;
                    }
                }
            }
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(paramsReadTmp2, paramsReadTmp2Count, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsReadTmp3, paramsReadTmp3Count, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For an empty element only attributes can have been read, so Name, Encoding,
            // Multicast and the numeric fields keep the values the constructor gave them.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsReadTmp3, paramsReadTmp3Count, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(paramsReadTmp2, paramsReadTmp2Count, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id8_Name) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The first Name in the schema namespace is read as text.
                        // ReadElementString throws if that element contains child elements.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if ((!paramsRead[1] 
                                    && ((object)(Reader.LocalName) == (object)(this.id9_UseCount) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // XmlConvert.ToInt32 throws FormatException on non-numeric text and
                            // OverflowException beyond the Int32 range, for example 3000000000.
                            // Bitrate and SampleRate are parsed the same way.
                            o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if ((!paramsRead[3] 
                                        && ((object)(Reader.LocalName) == (object)(this.id10_Encoding) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.Encoding = Reader.ReadElementString();
                                paramsRead[3] = true;
                            }
                            else {
                                if ((!paramsRead[4] 
                                            && ((object)(Reader.LocalName) == (object)(this.id11_Multicast) 
                                            && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    // Multicast is read by Read4, which returns with the reader
                                    // positioned after the Multicast end tag.
                                    o.Multicast = Read4_MulticastConfiguration(false, true);
                                    paramsRead[4] = true;
                                }
                                else {
                                    if ((!paramsRead[5] 
                                                && ((object)(Reader.LocalName) == (object)(this.id12_Bitrate) 
                                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                        o.Bitrate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                        paramsRead[5] = true;
                                    }
                                    else {
                                        if ((!paramsRead[6] 
                                                    && ((object)(Reader.LocalName) == (object)(this.id13_SampleRate) 
                                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                            o.SampleRate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                            paramsRead[6] = true;
                                        }
                                        else {
                                            // Fallback for every other element, including a second
                                            // Name or an element in another namespace. The whole
                                            // subtree is read as an XmlElement and appended to
                                            // Any.
                                            paramsReadTmp2 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex(paramsReadTmp2, paramsReadTmp2Count, typeof(global::System.Xml.XmlElement))));
                                            paramsReadTmp2[paramsReadTmp2Count++] = ((global::System.Xml.XmlElement)(ReadXmlNode(false)));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Non-element nodes such as stray text are reported. The list of expected
                    // names is only used in that report.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:Bitrate, http://www.onvif.org/ver10/schema:SampleRate");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Both buffers are trimmed and stored before ReadEndElement, so the arrays include
            // everything collected inside the element.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsReadTmp3, paramsReadTmp3Count, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(paramsReadTmp2, paramsReadTmp2Count, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Follows the same pattern as Read82, but with no known attributes, so every non-xmlns
        /// attribute goes to AnyAttr. The paramsRead slots 0 to 3 stand for Address, Port, TTL and
        /// AutoStart, and unmatched elements go to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read4_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id14_MulticastConfiguration)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            global::System.Xml.XmlElement[] paramsReadTmp4 = null;
            int paramsReadTmp4Count = 0;
            global::System.Xml.XmlAttribute[] paramsReadTmp5 = null;
            int paramsReadTmp5Count = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    paramsReadTmp5 = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(paramsReadTmp5, paramsReadTmp5Count, typeof(global::System.Xml.XmlAttribute))));
                    paramsReadTmp5[paramsReadTmp5Count++] = attr;
                }
            }
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(paramsReadTmp4, paramsReadTmp4Count, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsReadTmp5, paramsReadTmp5Count, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsReadTmp5, paramsReadTmp5Count, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(paramsReadTmp4, paramsReadTmp4Count, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id15_Address) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Address is read by Read3, which throws for a Type value it does not
                        // recognise.
                        o.Address = Read3_IPAddress(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        if ((!paramsRead[1] 
                                    && ((object)(Reader.LocalName) == (object)(this.id16_Port) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // Port and TTL are parsed like UseCount, so non-integer or
                            // out-of-range text throws.
                            o.Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if ((!paramsRead[2] 
                                        && ((object)(Reader.LocalName) == (object)(this.id17_TTL) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if ((!paramsRead[3] 
                                            && ((object)(Reader.LocalName) == (object)(this.id18_AutoStart) 
                                            && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    // XmlConvert.ToBoolean accepts true, false, 1 and 0, with
                                    // surrounding whitespace ignored. True or yes throws a
                                    // FormatException.
                                    o.AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    paramsReadTmp4 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex(paramsReadTmp4, paramsReadTmp4Count, typeof(global::System.Xml.XmlElement))));
                                    paramsReadTmp4[paramsReadTmp4Count++] = ((global::System.Xml.XmlElement)(ReadXmlNode(false)));
                                }
                            }
                        }
                    }
                }
                else {
                    // Non-element content inside Multicast is only reported.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsReadTmp5, paramsReadTmp5Count, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(paramsReadTmp4, paramsReadTmp4Count, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Unlike the two readers above, this type has no Any or AnyAttr. Unknown attributes and
        /// elements are only reported through UnknownNode and are not stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read3_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id19_IPAddress)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPAddress o;
            o = new Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // An empty IPAddress element leaves Type at its default and both address strings
            // unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id20_Type) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The element text is mapped to the enum by Read2_IPType.
                        o.Type = Read2_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if ((!paramsRead[1] 
                                    && ((object)(Reader.LocalName) == (object)(this.id21_IPv4Address) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // CollapseWhitespace trims both ends and reduces inner runs of
                            // whitespace to one space, so an address written with surrounding
                            // newlines is stored without them.
                            o.IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if ((!paramsRead[2] 
                                        && ((object)(Reader.LocalName) == (object)(this.id22_IPv6Address) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                            }
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Matching is exact and case-sensitive: IPv4 and IPv6 map to the enum, while ipv4, or IPv4
        /// with a trailing space, throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPType Read2_IPType(string s) {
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
        /// No callbacks are registered, so every type is read by the methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Adds each compared name and namespace to the reader's NameTable and keeps the returned
        /// instances. XmlReader hands back those same instances for matching names, which is what
        /// makes the reference comparisons in the Read methods valid. The base reader runs this
        /// during its initialisation, before any Read method.
        /// </summary>
        protected override void InitIDs() {
            id3_Item = Reader.NameTable.Add("");
            id15_Address = Reader.NameTable.Add("Address");
            id1_SetAudioEncoderConfiguration = Reader.NameTable.Add("SetAudioEncoderConfiguration");
            id17_TTL = Reader.NameTable.Add("TTL");
            id7_token = Reader.NameTable.Add("token");
            id18_AutoStart = Reader.NameTable.Add("AutoStart");
            id8_Name = Reader.NameTable.Add("Name");
            id20_Type = Reader.NameTable.Add("Type");
            id21_IPv4Address = Reader.NameTable.Add("IPv4Address");
            id22_IPv6Address = Reader.NameTable.Add("IPv6Address");
            id14_MulticastConfiguration = Reader.NameTable.Add("MulticastConfiguration");
            id12_Bitrate = Reader.NameTable.Add("Bitrate");
            id13_SampleRate = Reader.NameTable.Add("SampleRate");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/media/wsdl");
            id5_AudioEncoder2Configuration = Reader.NameTable.Add("AudioEncoder2Configuration");
            id16_Port = Reader.NameTable.Add("Port");
            id4_Configuration = Reader.NameTable.Add("Configuration");
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id9_UseCount = Reader.NameTable.Add("UseCount");
            id10_Encoding = Reader.NameTable.Add("Encoding");
            id19_IPAddress = Reader.NameTable.Add("IPAddress");
            id11_Multicast = Reader.NameTable.Add("Multicast");
        }
    }
    
    /// <summary>
    /// Supplies a new reader and writer through the XmlSerializer hooks each time they are
    /// requested.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetAudioEncoderConfiguration();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetAudioEncoderConfiguration();
        }
    }

    /// <summary>
    /// Binds the abstract base to one root element. Serialize and Deserialize downcast their
    /// base-typed arguments, so they only work with the reader and writer classes that
    /// XmlSerializer1 creates.
    /// </summary>
    public sealed class SetAudioEncoderConfigurationSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement moves to content first, so leading whitespace or a declaration does not
        /// block a match. It checks only the name and namespace, not the content.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("SetAudioEncoderConfiguration", "http://www.onvif.org/ver20/media/wsdl");
        }

        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetAudioEncoderConfiguration)writer).Write84_SetAudioEncoderConfiguration(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetAudioEncoderConfiguration)reader).Read84_SetAudioEncoderConfiguration();
        }
    }

    /// <summary>
    /// Lookup surface through which callers find this serializer by type or by key string. Each of
    /// its tables holds one entry, for the SetAudioEncoderConfiguration type.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Filled lazily by the properties below; null means the table has not been built yet.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// A new reader is returned on every access, and Writer below does the same for writers, so
        /// callers do not share reader or writer state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetAudioEncoderConfiguration();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetAudioEncoderConfiguration();
            }
        }
        
        /// <summary>
        /// Builds the table in a local first and stores it only if the field is still null, so the
        /// field goes from null straight to a complete table. The key combines type name, namespace
        /// and flags, and its value names the reader's entry method.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration:http://www.onvif.org/ver20/media/wsdl::False:"] = "Read84_SetAudioEncoderConfiguration";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration:http://www.onvif.org/ver20/media/wsdl::False:"] = "Write84_SetAudioEncoderConfiguration";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Maps the same key to a serializer instance, which is created on first access and reused
        /// afterwards.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration:http://www.onvif.org/ver20/media/wsdl::False:", new Ion.Services.Web.OnVif.Media2.Serializers.SetAudioEncoderConfiguration.SetAudioEncoderConfigurationSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact SetAudioEncoderConfiguration type is accepted; a subclass returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns null for any other type, so callers must check the result or call CanSerialize
        /// first.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.SetAudioEncoderConfiguration))) {
                return new Ion.Services.Web.OnVif.Media2.Serializers.SetAudioEncoderConfiguration.SetAudioEncoderConfigurationSerializer();
            }
            return null;
        }
    }
}

#pragma warning restore 1591
