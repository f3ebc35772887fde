/*
 * Reads a SetAudioEncoderConfiguration request from XML and exposes that reader, together with a
 * matching writer, through the XmlSerializer plumbing. Parsing descends from Read76 to Read75 (the
 * request), then Read74 (the encoder configuration), then Read5 (multicast settings) and Read4 (IP
 * address). Read73 and Read3 turn enum text into values along the way. Each Read method matches
 * names by reference against strings that InitIDs placed in the reader's name table, so all of
 * them depend on InitIDs having filled those fields. SetAudioEncoderConfigurationSerializer routes
 * Deserialize and Serialize to the entry methods, and XmlSerializerContract maps the request type
 * to that serializer.
 */
using Ion.Services.Web.OnVif.Media;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Media.Serializers.SetAudioEncoderConfiguration {
    
    
    /// <summary>
    /// Each Read method follows the same steps. It runs the optional nil and xsi:type checks and
    /// creates the object. It scans attributes and returns early on an empty element. Then it loops
    /// over child nodes until the end tag, marking each recognised child in paramsRead so that
    /// child is accepted only once.
    /// </summary>
    public class XmlSerializationReaderSetAudioEncoderConfiguration : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These fields hold the name-table instances set in InitIDs; id2_Item is the media wsdl
        /// namespace and id7_Item the schema namespace. The reader returns names from that same
        /// table, so the Read methods can compare them with reference equality instead of comparing
        /// characters.
        /// </summary>
        private string id14_Multicast;
        
        private string id18_Port;
        
        private string id6_AudioEncoderConfiguration;
        
        private string id21_IPAddress;
        
        private string id17_Address;
        
        private string id1_SetAudioEncoderConfiguration;
        
        private string id16_MulticastConfiguration;
        
        private string id22_Type;
        
        private string id11_Encoding;
        
        private string id5_ForcePersistence;
        
        private string id15_SessionTimeout;
        
        private string id2_Item;
        
        private string id8_token;
        
        private string id13_SampleRate;
        
        private string id12_Bitrate;
        
        private string id9_Name;
        
        private string id10_UseCount;
        
        private string id23_IPv4Address;
        
        private string id19_TTL;
        
        private string id4_Configuration;
        
        private string id20_AutoStart;
        
        private string id3_Item;
        
        private string id24_IPv6Address;
        
        private string id7_Item;
        
        /// <summary>
        /// Entry point. Returns the parsed request, or null when the reader is not on an element
        /// after skipping to content.
        /// </summary>
        public object Read76_SetAudioEncoderConfiguration() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The root must be SetAudioEncoderConfiguration in the media wsdl namespace; any
                // other name or namespace throws.
                if (((object)(Reader.LocalName) == (object)(this.id1_SetAudioEncoderConfiguration)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read75_SetAudioEncoderConfiguration(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached, for example, at end of input. The node is reported as unknown and o
                // stays null.
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:SetAudioEncoderConfiguration");
            }
            return ((object)(o));
        }
        
        private Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration Read75_SetAudioEncoderConfiguration(bool isNullable, bool checkType) {
            // The only caller passes false for both flags, so here no xsi:type is looked up and no
            // xsi:nil is checked.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                // An xsi:type is accepted only if it matches the expected name and namespace; a
                // missing xsi:type passes.
                if (((xsiType != null) 
                            && ((((object)(xsiType.Name) == (object)(this.id3_Item)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id2_Item))) == false))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration o = new Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration();
            // Slot 0 marks Configuration as read and slot 1 marks ForcePersistence.
            bool[] paramsRead = new bool[2];
            // The request has no attributes of its own, so every attribute that is not a namespace
            // declaration goes to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // An empty element such as <SetAudioEncoderConfiguration/> returns the request with
            // its properties as constructed.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            // Runs until the closing tag or end of input; children may come in any order.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Once a child is read, its flag blocks a repeat. A second Configuration
                    // element falls through to UnknownNode and is skipped, so it does not
                    // overwrite the first.
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id4_Configuration)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.Configuration = this.Read74_AudioEncoderConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id5_ForcePersistence)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // XmlConvert.ToBoolean accepts "true", "false", "1" and "0"; any other
                        // text throws a FormatException out of the read.
                        o.ForcePersistence = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media/wsdl:ForcePersistence");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media/wsdl:ForcePersistence");
                }
                Reader.MoveToContent();
                // Lets the base class detect an iteration that leaves the reader where it was,
                // instead of looping forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so the caller continues at the next sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an AudioEncoderConfiguration. Unlike the request reader, it keeps unrecognised
        /// attributes and child elements in AnyAttr and Any instead of discarding them.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration Read74_AudioEncoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType != null) 
                            && ((((object)(xsiType.Name) == (object)(this.id6_AudioEncoderConfiguration)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id7_Item))) == false))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration o = new Ion.Services.Web.OnVif.Common.AudioEncoderConfiguration();
            // These arrays grow on demand, and their index counters track how many slots are
            // filled. They stay null until the first extra item arrives.
            System.Xml.XmlElement[] anys0 = null;
            int anys0_Index = 0;
            System.Xml.XmlAttribute[] anyAttrs0 = null;
            int anyAttrs0_Index = 0;
            // Slots 0, 1 and 3 to 7 mark the child elements Name through SessionTimeout; slot 2
            // marks the token attribute.
            bool[] paramsRead = new bool[10];
            while (Reader.MoveToNextAttribute()) {
                // The token attribute is matched by local name and by namespace id3_Item. Every
                // other attribute that is not a namespace declaration becomes an XmlAttribute in
                // anyAttrs0.
                if (((paramsRead[2] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id8_token)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.@token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    anyAttrs0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(anyAttrs0, anyAttrs0_Index, typeof(System.Xml.XmlAttribute))));
                    anyAttrs0[anyAttrs0_Index++] = attr;
                }
            }
            // Any and AnyAttr are set here and again before each return, so both return paths
            // store the final arrays. ShrinkArray trims each array to its count and, with true,
            // leaves it null when nothing was collected.
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(anys0, anys0_Index, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttrs0, anyAttrs0_Index, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For an empty element only attributes can have been collected, so Any ends up null.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttrs0, anyAttrs0_Index, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(anys0, anys0_Index, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each named child is accepted once; a duplicate, or any element not listed
                    // here, goes into Any instead of being skipped. For example, Name, Name,
                    // Bitrate stores the first Name, puts the second Name into Any and sets
                    // Bitrate.
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id9_Name)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.@Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id10_UseCount)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.@UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[3] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id11_Encoding)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Read73 maps the encoding text and throws on anything other than G711,
                        // G726 or AAC.
                        o.@Encoding = this.Read73_AudioEncoding(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (((paramsRead[4] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id12_Bitrate)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Bitrate must be integer text: "64.5" makes XmlConvert.ToInt32 throw out
                        // of the whole read.
                        o.@Bitrate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if (((paramsRead[5] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id13_SampleRate)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.@SampleRate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (((paramsRead[6] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id14_Multicast)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Multicast is a nested element, parsed by Read5 while the reader sits on
                        // its start tag.
                        o.@Multicast = this.Read5_MulticastConfiguration(false, false);
                        paramsRead[6] = true;
                    }
                    else if (((paramsRead[7] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id15_SessionTimeout)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // CollapseWhitespace removes surrounding whitespace, so "  PT60S " is
                        // stored as "PT60S".
                        o.@SessionTimeout = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else {
                        anys0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(anys0, anys0_Index, typeof(System.Xml.XmlElement))));
                        // ReadXmlNode(false) reads the whole element, children included, into an
                        // XmlElement that is kept in Any.
                        anys0[anys0_Index++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content, such as text between children, is reported and skipped.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Bitrate, http://www.onvif.org/ver10/schema:SampleRate, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // The final arrays are stored before the end tag is consumed, matching the
            // empty-element path.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttrs0, anyAttrs0_Index, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(anys0, anys0_Index, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a MulticastConfiguration using the same keep-extras pattern. No attribute is
        /// named, so every attribute that is not a namespace declaration goes to AnyAttr. Unlisted
        /// or repeated children go to Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read5_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType != null) 
                            && ((((object)(xsiType.Name) == (object)(this.id16_MulticastConfiguration)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id7_Item))) == false))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] anys0 = null;
            int anys0_Index = 0;
            System.Xml.XmlAttribute[] anyAttrs0 = null;
            int anyAttrs0_Index = 0;
            // Slots 0 to 3 mark Address, Port, TTL and AutoStart as read.
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    anyAttrs0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(anyAttrs0, anyAttrs0_Index, typeof(System.Xml.XmlAttribute))));
                    anyAttrs0[anyAttrs0_Index++] = attr;
                }
            }
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(anys0, anys0_Index, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttrs0, anyAttrs0_Index, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttrs0, anyAttrs0_Index, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(anys0, anys0_Index, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id17_Address)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Address is a nested element parsed by Read4 from its start tag.
                        o.@Address = this.Read4_IPAddress(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id18_Port)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.@Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id19_TTL)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // TTL is parsed as an int; non-integer text throws.
                        o.@TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (((paramsRead[3] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id20_AutoStart)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // AutoStart uses the same boolean rules as ForcePersistence: "1" gives
                        // true and "0" gives false.
                        o.@AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        anys0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(anys0, anys0_Index, typeof(System.Xml.XmlElement))));
                        anys0[anys0_Index++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(anyAttrs0, anyAttrs0_Index, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(anys0, anys0_Index, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an IPAddress strictly. Attributes, and children that are unlisted or repeated, are
        /// reported and skipped rather than kept. The result therefore holds at most one Type, one
        /// IPv4Address and one IPv6Address.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read4_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType != null) 
                            && ((((object)(xsiType.Name) == (object)(this.id21_IPAddress)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id7_Item))) == false))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPAddress o = new Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id22_Type)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Read3 is case-sensitive, so "ipv4" throws instead of mapping to IPv4.
                        o.@Type = this.Read3_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id23_IPv4Address)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Surrounding whitespace is removed, but the text is not checked as an
                        // address here.
                        o.@IPv4Address = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id24_IPv6Address)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.@IPv6Address = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps exact, case-sensitive text to IPType: "IPv4" gives IPType.IPv4, while "ipv4"
        /// throws.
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
        /// Maps exact, case-sensitive text to AudioEncoding: "AAC" gives AudioEncoding.AAC, while
        /// "aac" throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioEncoding Read73_AudioEncoding(string s) {
            switch (s) {
                case @"G711":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.G711;
                case @"G726":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.G726;
                case @"AAC":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.AAC;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.AudioEncoding));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every element, attribute and namespace name to the reader's name table and keeps
        /// the returned instances for the reference comparisons in the Read methods. A name that is
        /// compared but never added here could never match.
        /// </summary>
        protected override void InitIDs() {
            this.id14_Multicast = Reader.NameTable.Add(@"Multicast");
            this.id18_Port = Reader.NameTable.Add(@"Port");
            this.id6_AudioEncoderConfiguration = Reader.NameTable.Add(@"AudioEncoderConfiguration");
            this.id21_IPAddress = Reader.NameTable.Add(@"IPAddress");
            this.id17_Address = Reader.NameTable.Add(@"Address");
            this.id1_SetAudioEncoderConfiguration = Reader.NameTable.Add(@"SetAudioEncoderConfiguration");
            this.id16_MulticastConfiguration = Reader.NameTable.Add(@"MulticastConfiguration");
            this.id22_Type = Reader.NameTable.Add(@"Type");
            this.id11_Encoding = Reader.NameTable.Add(@"Encoding");
            this.id5_ForcePersistence = Reader.NameTable.Add(@"ForcePersistence");
            this.id15_SessionTimeout = Reader.NameTable.Add(@"SessionTimeout");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id8_token = Reader.NameTable.Add(@"token");
            this.id13_SampleRate = Reader.NameTable.Add(@"SampleRate");
            this.id12_Bitrate = Reader.NameTable.Add(@"Bitrate");
            this.id9_Name = Reader.NameTable.Add(@"Name");
            this.id10_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id23_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            this.id19_TTL = Reader.NameTable.Add(@"TTL");
            this.id4_Configuration = Reader.NameTable.Add(@"Configuration");
            this.id20_AutoStart = Reader.NameTable.Add(@"AutoStart");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id24_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            this.id7_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
    
    /// <summary>
    /// Base serializer that pairs this reader with the writer for the same request, creating a
    /// fresh instance on each call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetAudioEncoderConfiguration();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetAudioEncoderConfiguration();
        }
    }
    
    public sealed class SetAudioEncoderConfigurationSerializer : XmlSerializer1 {
        
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Checks only the start element's name and namespace, not its contents.
            return xmlReader.IsStartElement(@"SetAudioEncoderConfiguration", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The writer passed in is cast directly, so it must be the matching writer type or the
        /// cast throws.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetAudioEncoderConfiguration)(writer)).Write76_SetAudioEncoderConfiguration(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetAudioEncoderConfiguration)(reader)).Read76_SetAudioEncoderConfiguration();
        }
    }
    
    /// <summary>
    /// Lists the one type handled here, keyed by a string that joins the type name, namespace and
    /// flags. It maps that key to entry method names and to a serializer instance.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access builds a new reader, so no reader is shared between calls.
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
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local and only then stored in the field.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read76_SetAudioEncoderConfiguration";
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
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write76_SetAudioEncoderConfiguration";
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
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration:http://www.onvif.org/ver10/media/wsdl::False:", new SetAudioEncoderConfigurationSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// True only for the exact request type; a derived type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call, or null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.SetAudioEncoderConfiguration))) {
                return new SetAudioEncoderConfigurationSerializer();
            }
            return null;
        }
    }
}
