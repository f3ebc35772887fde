/*
 * Reads a GetAudioEncoderConfigurationsResponse from XML into objects. Read84_Item checks the root
 * element and calls Read83_Item, which collects each Configurations child through
 * Read82_AudioEncoder2Configuration. That method reads the scalar fields and passes Multicast to
 * Read4_MulticastConfiguration, which in turn uses Read3_IPAddress and Read2_IPType. Every name
 * comparison uses the strings that InitIDs places in the reader's name table, so InitIDs must run
 * before any Read method. XmlSerializer1 and GetAudioEncoderConfigurationsResponseSerializer
 * connect this reader to XmlSerializer, and XmlSerializerContract maps the response type to its
 * serializer and to its read and write entry points.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioEncoderConfigurationsResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderGetAudioEncoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the atomized copy of a name or namespace from the reader's
        /// NameTable. The Read methods compare these fields by reference through (object) casts,
        /// which is correct only because the reader returns the same atomized string instances.
        /// </summary>
        private string id3_Item;
        
        private string id15_Address;
        
        private string id2_Item;
        
        private string id17_TTL;
        
        private string id7_token;
        
        private string id18_AutoStart;
        
        private string id8_Name;
        
        private string id20_Type;
        
        private string id21_IPv4Address;
        
        private string id22_IPv6Address;
        
        private string id1_Item;
        
        private string id12_Bitrate;
        
        private string id13_SampleRate;

        private string id4_Configurations;

        private string id5_AudioEncoder2Configuration;

        private string id16_Port;

        private string id6_Item;

        private string id14_MulticastConfiguration;

        private string id9_UseCount;

        private string id10_Encoding;

        private string id19_IPAddress;

        private string id11_Multicast;
        
        /// <summary>
        /// Entry point for deserialization. It moves past whitespace and comments with
        /// MoveToContent, then requires the root to be a GetAudioEncoderConfigurationsResponse
        /// element in the media namespace.
        /// </summary>
        public object Read84_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_Item) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read83_Item(false, true);
                }
                else {
                    // A root element with any other name or namespace stops the read with an
                    // exception.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // If the first content node is not an element, for example at end of input, it
                // goes to UnknownNode and the method returns null.
                this.UnknownNode(null, @"http://www.onvif.org/ver20/media/wsdl:GetAudioEncoderConfigurationsResponse");
            }
            return o;
        }
        
        private global::Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse Read83_Item(bool isNullable, bool checkType) {
            // With checkType true, an xsi:type attribute, if present, must name id3_Item in the
            // media namespace, or CreateUnknownTypeException is thrown. With isNullable false,
            // xsi:nil is never read, so the method does not return null through the isNull path.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (!(xsiType == null)) && (((object)(xsiType.Name) != (object)(this.id3_Item)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id2_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse o = new global::Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse();
            global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration[] a_0 = null;
            int ci_0 = 0;
            bool[] paramsRead = new bool[1];
            // Namespace declarations are the only attributes expected here. Any other attribute is
            // passed to UnknownNode and is not stored.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // For an empty element, Configurations is set from the zero entries read so far before
            // the method returns.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Configurations = ((global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration[])(this.ShrinkArray(a_0, ci_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // whileIterations_0 and readerCount_0 are passed to CheckReaderCount. It checks that
            // each pass moved the reader, so a node that no branch consumes cannot keep the loop
            // running forever.
            int whileIterations_0 = 0;
            int readerCount_0 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(this.Reader.LocalName) == (object)(this.id4_Configurations) && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex grows a_0 once ci_0 reaches its length, and ShrinkArray
                        // later trims the spare slots. Example: three Configurations children fill
                        // indexes 0, 1 and 2, and the final array has length 3.
                        a_0 = ((global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration[])(this.EnsureArrayIndex(a_0, ci_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration))));
                        a_0[ci_0++] = this.Read82_AudioEncoder2Configuration(false, true);
                    }
                    else {
                        // Unexpected child elements, and non-element nodes such as stray text, go
                        // to UnknownNode instead of being stored.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Configurations");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Configurations");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            o.Configurations = ((global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration[])(this.ShrinkArray(a_0, ci_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration), true)));
            // ReadEndElement consumes the closing tag, so the caller continues after this element.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one AudioEncoder2Configuration, with checkType checking xsi:type against the ver10
        /// schema name. The token attribute and six known child elements are stored in their
        /// properties. Attributes and elements that are not recognized are kept in AnyAttr and Any
        /// rather than discarded.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration Read82_AudioEncoder2Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (!(xsiType == null)) && (((object)(xsiType.Name) != (object)(this.id5_AudioEncoder2Configuration)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration o = new global::Ion.Services.Web.OnVif.Common.AudioEncoder2Configuration();
            System.Xml.XmlElement[] a_5 = null;
            int ci_0 = 0;
            System.Xml.XmlAttribute[] a_3_1 = null;
            int ci_1 = 0;
            // paramsRead records which members have already been read; slots 0 to 6 are used.
            // Example: a second Name element fails the !paramsRead[0] test, falls through to the
            // last branch and is stored in Any as a raw XmlElement.
            bool[] paramsRead = new bool[9];
            while (this.Reader.MoveToNextAttribute()) {
                // token is taken only once, and only when its namespace matches id3_Item. A token
                // attribute in any other namespace is kept as an extra attribute instead.
                if (!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)(this.id7_token) && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.token = this.Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Document.ReadNode builds an XmlAttribute from the current attribute so it
                    // survives after the reader moves on. ParseWsdlArrayType runs on it before it
                    // is added to AnyAttr.
                    System.Xml.XmlAttribute p = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(p);
                    a_3_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3_1, ci_1, typeof(System.Xml.XmlAttribute))));
                    a_3_1[ci_1++] = p;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_5, ci_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_1, ci_1, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_1, ci_1, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_5, ci_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_1 = 0;
            int readerCount_0 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id8_Name) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.Name = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id9_UseCount) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // XmlConvert.ToInt32 throws on text that is not an integer or falls
                        // outside the int range, which stops the whole read. The same applies to
                        // Bitrate and SampleRate.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] && ((object)(this.Reader.LocalName) == (object)(this.id10_Encoding) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.Encoding = this.Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)(this.Reader.LocalName) == (object)(this.id11_Multicast) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // Multicast is read by its own method with checkType true, so a mismatched
                        // xsi:type on that child also throws.
                        o.Multicast = this.Read4_MulticastConfiguration(false, true);
                        paramsRead[4] = true;
                    }
                    else if (!paramsRead[5] && ((object)(this.Reader.LocalName) == (object)(this.id12_Bitrate) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.Bitrate = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if (!paramsRead[6] && ((object)(this.Reader.LocalName) == (object)(this.id13_SampleRate) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.SampleRate = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[6] = true;
                    }
                    else {
                        // Any other element, including a repeat of a known one, is read whole by
                        // ReadXmlNode and appended to Any, so extension content is kept.
                        a_5 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_5, ci_0, typeof(System.Xml.XmlElement))));
                        a_5[ci_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element nodes here, such as text between children, go to UnknownNode and
                    // are not stored.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:Bitrate, http://www.onvif.org/ver10/schema:SampleRate");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_1, ref readerCount_0);
            }
            // The arrays are trimmed after the loop, so Any and AnyAttr hold exactly ci_0 and ci_1
            // entries respectively.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_1, ci_1, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_5, ci_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a MulticastConfiguration. Address is read through Read3_IPAddress, Port and TTL as
        /// integers, and AutoStart as a boolean. Every attribute except namespace declarations goes
        /// to AnyAttr, and unmatched or repeated elements go to Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.MulticastConfiguration Read4_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (!(xsiType == null)) && (((object)(xsiType.Name) != (object)(this.id14_MulticastConfiguration)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.MulticastConfiguration o = new global::Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_5 = null;
            int ci_0 = 0;
            System.Xml.XmlAttribute[] a_3_1 = null;
            int ci_1 = 0;
            // Only slots 0 to 3 of paramsRead are used, one for each known child element.
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute p_0 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(p_0);
                    a_3_1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3_1, ci_1, typeof(System.Xml.XmlAttribute))));
                    a_3_1[ci_1++] = p_0;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_5, ci_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_1, ci_1, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_1, ci_1, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_5, ci_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_2 = 0;
            int readerCount_0 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id15_Address) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // Address is read with checkType true, so the IPAddress reader checks any
                        // xsi:type it finds.
                        o.Address = this.Read3_IPAddress(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id16_Port) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.Port = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)(this.id17_TTL) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.TTL = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)(this.Reader.LocalName) == (object)(this.id18_AutoStart) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0, and throws on
                        // anything else, such as True.
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        a_5 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_5, ci_0, typeof(System.Xml.XmlElement))));
                        a_5[ci_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element nodes such as stray text are passed to UnknownNode.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_2, ref readerCount_0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_1, ci_1, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_5, ci_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an IPAddress. Unlike the readers above, it keeps no extension content: unknown
        /// attributes and child elements go to UnknownNode and are dropped.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.IPAddress Read3_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (!(xsiType == null)) && (((object)(xsiType.Name) != (object)(this.id19_IPAddress)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.IPAddress o = new global::Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // An empty IPAddress element returns an object with no members set.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations_3 = 0;
            int readerCount_0 = this.ReaderCount;
            while ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) && (this.Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id20_Type) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // The element text is mapped by Read2_IPType, which throws for any value
                        // other than the two it knows.
                        o.Type = this.Read2_IPType(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id21_IPv4Address) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // CollapseWhitespace trims the text and folds internal runs of whitespace
                        // into single spaces, so line breaks around the element text do not end up
                        // in IPv4Address or IPv6Address.
                        o.IPv4Address = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)(this.id22_IPv6Address) && (object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        o.IPv6Address = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        // A repeated Type or address element fails its paramsRead test and is
                        // dropped here, so the first occurrence wins.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations_3, ref readerCount_0);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Matches the text exactly and case-sensitively. IPv4 and IPv6 map to their enum values,
        /// while ipv4 or any other text throws CreateUnknownConstantException.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.IPType Read2_IPType(string s) {
            switch (s) {
                case @"IPv4":
                    return global::Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6":
                    return global::Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        
        /// <summary>
        /// No callbacks are registered, because every type in this reader is handled by the methods
        /// above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name and namespace to the reader's NameTable and keeps the returned instance,
        /// which is what makes the reference comparisons in the Read methods valid. The
        /// XmlSerializationReader base class calls this during initialization, before reading
        /// starts.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id15_Address = Reader.NameTable.Add(@"Address");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            this.id17_TTL = Reader.NameTable.Add(@"TTL");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id18_AutoStart = Reader.NameTable.Add(@"AutoStart");
            this.id8_Name = Reader.NameTable.Add(@"Name");
            this.id20_Type = Reader.NameTable.Add(@"Type");
            this.id21_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            this.id22_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            this.id1_Item = Reader.NameTable.Add(@"GetAudioEncoderConfigurationsResponse");
            this.id12_Bitrate = Reader.NameTable.Add(@"Bitrate");
            this.id13_SampleRate = Reader.NameTable.Add(@"SampleRate");
            this.id4_Configurations = Reader.NameTable.Add(@"Configurations");
            this.id5_AudioEncoder2Configuration = Reader.NameTable.Add(@"AudioEncoder2Configuration");
            this.id16_Port = Reader.NameTable.Add(@"Port");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id14_MulticastConfiguration = Reader.NameTable.Add(@"MulticastConfiguration");
            this.id9_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id10_Encoding = Reader.NameTable.Add(@"Encoding");
            this.id19_IPAddress = Reader.NameTable.Add(@"IPAddress");
            this.id11_Multicast = Reader.NameTable.Add(@"Multicast");
        }
    }
    
    /// <summary>
    /// Connects XmlSerializer to the reader and writer classes. CreateReader and CreateWriter
    /// return new instances each time they are called.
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
        /// IsStartElement first moves past whitespace and comments. It then returns true only for a
        /// GetAudioEncoderConfigurationsResponse start tag in the media namespace.
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAudioEncoderConfigurationsResponse", @"http://www.onvif.org/ver20/media/wsdl");
        }

        /// <summary>
        /// The writer and reader received here are the ones built by CreateWriter and CreateReader,
        /// so the casts match.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioEncoderConfigurationsResponse)(writer)).Write84_Item(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioEncoderConfigurationsResponse)(reader)).Read84_Item();
        }
    }
    
    /// <summary>
    /// Lets XmlSerializer find the prebuilt code for the response type. Reader and Writer return
    /// new instances on every access. Each of the three tables maps a single key, which names the
    /// type and namespace, to a method name or a serializer.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods;
        
        private global::System.Collections.Hashtable writeMethods;
        
        private global::System.Collections.Hashtable typedSerializers;
        
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioEncoderConfigurationsResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioEncoderConfigurationsResponse();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local variable first and stored only if the field is
                // still null. The field is therefore only ever set to a complete table, and later
                // calls return the stored one.
                if ((readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read84_Item";
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write84_Item";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Add is used here rather than the indexer, so adding a duplicate key to this
                    // table would throw.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetAudioEncoderConfigurationsResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact response type matches. A subclass or any other type returns false.
        /// </summary>
        public override bool CanSerialize(global::System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the response type, and null for every other type, including
        /// subclasses.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioEncoderConfigurationsResponse))) {
                return new GetAudioEncoderConfigurationsResponseSerializer();
            }
            return null;
        }
    }
}
