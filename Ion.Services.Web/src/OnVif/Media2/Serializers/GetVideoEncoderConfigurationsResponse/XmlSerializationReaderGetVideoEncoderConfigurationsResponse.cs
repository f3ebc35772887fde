/*
 * Turns a GetVideoEncoderConfigurationsResponse XML element into objects by recursive descent.
 * Read84_Item checks the root and calls Read83_Item, which reads each Configurations child through
 * Read82_VideoEncoder2Configuration. That method hands Resolution, RateControl and Multicast to
 * Read80, Read81 and Read4, and Read4 uses Read3_IPAddress and Read2_IPType below it. Every name
 * check compares by reference against strings that InitIDs adds to the reader's NameTable, so
 * InitIDs must run on the same reader before any Read method. Each Read method checks xsi:type,
 * reads attributes, returns early for an empty element and then loops over children up to the end
 * tag.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetVideoEncoderConfigurationsResponse {
    public class XmlSerializationReaderGetVideoEncoderConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Each idN_ field holds the NameTable copy of one element, attribute, type or namespace
        /// name, filled in by InitIDs. The Read methods compare reader names to these with
        /// object.ReferenceEquals, so they stay null and match nothing until InitIDs has run.
        /// </summary>
        private string id19_Port;
        
        private string id16_Quality;
        
        private string id32_Height;
        
        private string id9_Profile;
        
        private string id17_MulticastConfiguration;
        
        /// <summary>
        /// Namespace of the response element and its Configurations children, and the namespace
        /// expected in the response's xsi:type.
        /// </summary>
        private string id2_Item;
        
        private string id24_IPv4Address;
        
        private string id29_BitrateLimit;
        
        private string id21_AutoStart;
        
        private string id15_Multicast;
        
        private string id31_Width;
        
        /// <summary>
        /// Namespace required on the token, GovLength, Profile and ConstantBitRate attributes, and
        /// the type name expected in the response's xsi:type.
        /// </summary>
        private string id3_Item;
        
        private string id27_ConstantBitRate;
        
        private string id22_IPAddress;
        
        private string id7_token;
        
        private string id23_Type;
        
        private string id11_UseCount;
        
        private string id10_Name;
        
        private string id12_Encoding;
        
        private string id30_VideoResolution2;
        
        private string id8_GovLength;
        
        private string id26_VideoRateControl2;
        
        /// <summary>
        /// Namespace of every child element inside a configuration and of the xsi:type names of the
        /// nested configuration types.
        /// </summary>
        private string id6_Item;
        
        private string id18_Address;
        
        private string id25_IPv6Address;
        
        private string id20_TTL;
        
        private string id5_VideoEncoder2Configuration;
        
        private string id28_FrameRateLimit;
        
        private string id13_Resolution;
        
        private string id14_RateControl;
        
        private string id4_Configurations;
        
        private string id1_Item;
        
        /// <summary>
        /// Entry point called by the typed serializer. A root element with another name or
        /// namespace throws. A reader that is not on an element reports the node through
        /// UnknownNode and returns null.
        /// </summary>
        public object Read84_Item() {
            object o = null;
            // MoveToContent skips the declaration, whitespace and comments, so the checks below
            // see the first real node.
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object.ReferenceEquals(this.Reader.LocalName, this.id1_Item) == true) 
                            && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id2_Item) == true))) {
                    // isNullable false means no xsi:nil check is made on the root. checkType true
                    // still rejects a foreign xsi:type.
                    o = this.Read83_Item(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // No object exists yet, so null is passed as the owner and o stays null for the
                // caller.
                this.UnknownNode(((object)(null)), @"http://www.onvif.org/ver20/media/wsdl:GetVideoEncoderConfigurationsResponse");
            }
            return o;
        }
        
        /// <summary>
        /// Builds the response object. Configurations is its only recognised child. It may repeat
        /// any number of times, and its items keep document order.
        /// </summary>
        private Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse Read83_Item(bool isNullable, bool checkType) {
            // xsiType is null when checkType is false or the element carries no xsi:type, and then
            // the type check below is skipped.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // A declared xsi:type is accepted only when its name is id3_Item and its namespace is
            // id2_Item. Any other declared type throws instead of being read as this class.
            if ((checkType 
                        && ((xsiType != null) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id3_Item) == false) 
                        || (object.ReferenceEquals(xsiType.Namespace, this.id2_Item) == false))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            // isNull can only be true when isNullable is set and the element has xsi:nil.
            // Read84_Item passes false, so that path never returns null here.
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse o = new Ion.Services.Web.OnVif.Media2.GetVideoEncoderConfigurationsResponse();
            // a_0_0 is the growing buffer for Configurations and a_0_0_0 counts the filled slots.
            // The buffer may be longer than the count until ShrinkArray trims it.
            Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration[] a_0_0 = null;
            int a_0_0_0 = 0;

            bool[] paramsRead = new bool[1];
            // The response keeps no attributes of its own. Every attribute other than an xmlns
            // declaration goes to UnknownNode and is not stored.
            while (this.Reader.MoveToNextAttribute()) {
                if ((!this.IsXmlnsAttribute(this.Reader.Name) == true)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // MoveToElement returns from the last attribute to the element node, so IsEmptyElement
            // and ReadStartElement look at the element itself.
            this.Reader.MoveToElement();
            // For a self-closing element the buffer is still null, and ShrinkArray with isNullable
            // true returns null. Configurations therefore ends up null, not an empty array.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration[])(this.ShrinkArray(((System.Array)(a_0_0)), a_0_0_0, typeof(Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration), true)));
                return o;
            }
            // ReadStartElement moves past the start tag to the first child node.
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // whileIterations0 and readerCount0 feed CheckReaderCount, which compares ReaderCount
            // between passes to catch a pass that left the reader where it was.
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // The loop stops at this element's end tag, or at None when the input runs out.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object.ReferenceEquals(this.Reader.LocalName, this.id4_Configurations) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id2_Item) == true))) {
                        // EnsureArrayIndex returns the buffer unchanged while the count fits
                        // inside it, and a larger copy once the count reaches its length. The
                        // result must be stored back before indexing.
                        a_0_0 = ((Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration[])(this.EnsureArrayIndex(((System.Array)(a_0_0)), a_0_0_0, typeof(Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration))));
                        // Each item is read with type checking, so a Configurations element that
                        // declares another xsi:type throws.
                        a_0_0[a_0_0_0++] = this.Read82_VideoEncoder2Configuration(false, true);
                    }
                    else {
                        // Elements with other names or namespaces are reported but not kept on the
                        // response.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Configurations");
                    }
                }
                else {
                    // Text and other non-element content between children is reported the same
                    // way.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Configurations");
                }
                // MoveToContent after each child skips whitespace and comments, so the loop
                // condition tests the next element or the end tag.
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Example: three Configurations children leave a_0_0_0 at 3, and ShrinkArray returns
            // an array of exactly three items. If the buffer length is already 3, it returns the
            // same buffer. With no children the result is null.
            o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration[])(this.ShrinkArray(((System.Array)(a_0_0)), a_0_0_0, typeof(Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration), true)));
            // ReadEndElement consumes the closing tag, so the caller resumes after this element.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one video encoder configuration: the token, GovLength and Profile attributes,
        /// seven known child elements and open content. Unknown attributes go into AnyAttr. Unknown
        /// or repeated child elements go into Any, so extra content is kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration Read82_VideoEncoder2Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // Same xsi:type rule as the response, here against the id5_VideoEncoder2Configuration
            // name in namespace id6_Item.
            if ((checkType 
                        && ((xsiType != null) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id5_VideoEncoder2Configuration) == false) 
                        || (object.ReferenceEquals(xsiType.Namespace, this.id6_Item) == false))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration o = new Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration();
            // a_6 buffers open-content elements and a_7 open-content attributes, each with its own
            // count.
            System.Xml.XmlElement[] a_6 = null;
            int a_6_0 = 0;
            System.Xml.XmlAttribute[] a_7 = null;
            int a_7_0 = 0;

            // paramsRead marks fields already taken. Attributes use slots 2, 9 and 10, and
            // elements use 0, 1 and 3 to 7. Once a slot is set, a second occurrence no longer
            // matches its branch and falls through to open content.
            bool[] paramsRead = new bool[12];
            while (this.Reader.MoveToNextAttribute()) {
                // Attribute names must come with namespace id3_Item. The same local name in
                // another namespace falls through to AnyAttr.
                if (((paramsRead[2] == false) 
                            && ((object.ReferenceEquals(this.Reader.LocalName, this.id7_token) == true) 
                            && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id3_Item) == true)))) {
                    o.token = this.Reader.Value;
                    paramsRead[2] = true;
                }
                else if (((paramsRead[9] == false) 
                            && ((object.ReferenceEquals(this.Reader.LocalName, this.id8_GovLength) == true) 
                            && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id3_Item) == true)))) {
                    // XmlConvert.ToInt32 throws on text that is not a whole number or lies outside
                    // Int32, for example 12.5 or 3000000000. GovLengthSpecified lets a real value
                    // of 0 be told apart from an absent attribute.
                    o.GovLength = System.Xml.XmlConvert.ToInt32(this.Reader.Value);
                    o.GovLengthSpecified = true;
                    paramsRead[9] = true;
                }
                else if (((paramsRead[10] == false) 
                            && ((object.ReferenceEquals(this.Reader.LocalName, this.id9_Profile) == true) 
                            && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id3_Item) == true)))) {
                    o.Profile = this.Reader.Value;
                    paramsRead[10] = true;
                }
                else {
                    if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                        // The attribute is copied into a standalone XmlAttribute created through
                        // the reader's Document and appended to the AnyAttr buffer.
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                        this.ParseWsdlArrayType(attr);
                        a_7 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_7)), a_7_0, typeof(System.Xml.XmlAttribute))));
                        a_7[a_7_0++] = attr;
                    }
                }
            }
            // Any is assigned before any child element is read, so at this point it is null. The
            // assignments in the empty-element branch or after the child loop replace it.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_6)), a_6_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_7)), a_7_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing configuration keeps its collected attributes, while Any stays null
            // because its buffer was never created.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_7)), a_7_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_6)), a_6_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            // From here on only child nodes are read; the attributes above are already consumed.
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Child elements must be in namespace id6_Item, unlike the attributes, which
                    // use id3_Item.
                    if (((paramsRead[0] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id10_Name) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        // ReadElementString returns the element's text and moves past its end tag.
                        // It throws if the element contains child elements.
                        o.Name = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id11_UseCount) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        // UseCount is parsed like GovLength. Surrounding whitespace is allowed,
                        // but text such as abc throws.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[3] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id12_Encoding) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        o.Encoding = this.Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (((paramsRead[4] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id13_Resolution) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        // Resolution, RateControl and Multicast are nested types read by their own
                        // methods with type checking. Each method returns with the reader past its
                        // element.
                        o.Resolution = this.Read80_VideoResolution2(false, true);
                        paramsRead[4] = true;
                    }
                    else if (((paramsRead[5] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id14_RateControl) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        o.RateControl = this.Read81_VideoRateControl2(false, true);
                        paramsRead[5] = true;
                    }
                    else if (((paramsRead[6] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id15_Multicast) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        o.Multicast = this.Read4_MulticastConfiguration(false, true);
                        paramsRead[6] = true;
                    }
                    else if (((paramsRead[7] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id16_Quality) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        // XmlConvert.ToSingle follows XML Schema lexical rules, so INF, -INF and
                        // NaN are accepted, while 1,5 with a comma throws.
                        o.Quality = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        paramsRead[7] = true;
                    }
                    else {
                        // Unmatched elements, including a second Name or Quality, are captured
                        // whole through ReadXmlNode into the Any buffer in document order.
                        a_6 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_6)), a_6_0, typeof(System.Xml.XmlElement))));
                        a_6[a_6_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Stray text and other non-element content is reported via UnknownNode. The
                    // string lists the elements this type expects.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Resolution, http://www.onvif.org/ver10/schema:RateControl, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:Quality");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The final arrays are trimmed to their counts. For example, two extra elements give
            // an Any of length 2, and none gives null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_7)), a_7_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_6)), a_6_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a multicast setting from the Address, Port, TTL and AutoStart children. Every
        /// non-xmlns attribute goes into AnyAttr and every other element into Any. Unlike Read82,
        /// no attribute maps to a property here.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read4_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && ((xsiType != null) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id17_MulticastConfiguration) == false) 
                        || (object.ReferenceEquals(xsiType.Namespace, this.id6_Item) == false))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_4 = null;
            int a_4_0 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int a_5_0 = 0;

            // Slots 0 to 3 guard Address, Port, TTL and AutoStart against a second read. A
            // repeated element goes to Any instead.
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_5 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_5)), a_5_0, typeof(System.Xml.XmlAttribute))));
                    a_5[a_5_0++] = attr;
                }
            }
            // As in Read82, Any is null at this point and is replaced after the children are read.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_4)), a_4_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_5)), a_5_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing element yields an object that has only the collected attributes.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_5)), a_5_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_4)), a_4_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id18_Address) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        // Address is read with Read3_IPAddress, which keeps no unknown content of
                        // its own.
                        o.Address = this.Read3_IPAddress(false, true);
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id19_Port) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        // Port and TTL are stored as parsed with no range check here, so 70000 or
                        // -1 passes through unchanged.
                        o.Port = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id20_TTL) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        o.TTL = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (((paramsRead[3] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id21_AutoStart) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0 after trimming
                        // whitespace. Other text such as yes throws.
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        a_4 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_4)), a_4_0, typeof(System.Xml.XmlElement))));
                        a_4[a_4_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content is reported; unknown elements were already kept in Any
                    // above.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_5)), a_5_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_4)), a_4_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an address made of a Type and at most one IPv4Address and one IPv6Address. This
        /// type has no open content: unknown attributes, unknown elements and repeats of a known
        /// element all go to UnknownNode and are not stored.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read3_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && ((xsiType != null) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id22_IPAddress) == false) 
                        || (object.ReferenceEquals(xsiType.Namespace, this.id6_Item) == false))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPAddress o = new Ion.Services.Web.OnVif.Common.IPAddress();

            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // A self-closing Address returns an object with no fields set.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id23_Type) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        // The Type text goes through Read2_IPType, so an unrecognised value throws
                        // here instead of falling back to a default.
                        o.Type = this.Read2_IPType(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id24_IPv4Address) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        // CollapseWhitespace is applied to the text, so leading and trailing
                        // whitespace around an address does not reach the property.
                        o.IPv4Address = base.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id25_IPv6Address) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        o.IPv6Address = base.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Matches the text exactly and case-sensitively. IPv4 and IPv6 map to the two IPType
        /// values. ipv4, or IPv4 with a leading space, throws through
        /// CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPType Read2_IPType(string s) {
            switch (s) {
                case @"IPv4":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv4;
                case @"IPv6":
                    return Ion.Services.Web.OnVif.Common.IPType.IPv6;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.IPType));
            }
        }
        
        /// <summary>
        /// Reads rate-control limits: the ConstantBitRate attribute plus the FrameRateLimit and
        /// BitrateLimit children. Any other attribute or element is kept as open content.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoRateControl2 Read81_VideoRateControl2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && ((xsiType != null) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id26_VideoRateControl2) == false) 
                        || (object.ReferenceEquals(xsiType.Namespace, this.id6_Item) == false))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoRateControl2 o = new Ion.Services.Web.OnVif.Common.VideoRateControl2();
            System.Xml.XmlElement[] a_1 = null;
            int a_1_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int a_2_0 = 0;

            bool[] paramsRead = new bool[5];
            while (this.Reader.MoveToNextAttribute()) {
                // ConstantBitRate uses slot 3. ConstantBitRateSpecified lets an explicit false be
                // told apart from an absent attribute.
                if (((paramsRead[3] == false) 
                            && ((object.ReferenceEquals(this.Reader.LocalName, this.id27_ConstantBitRate) == true) 
                            && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id3_Item) == true)))) {
                    o.ConstantBitRate = System.Xml.XmlConvert.ToBoolean(this.Reader.Value);
                    o.ConstantBitRateSpecified = true;
                    paramsRead[3] = true;
                }
                else {
                    // A repeated ConstantBitRate no longer matches the branch above, so it ends up
                    // in AnyAttr.
                    if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                        this.ParseWsdlArrayType(attr);
                        a_2 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_2)), a_2_0, typeof(System.Xml.XmlAttribute))));
                        a_2[a_2_0++] = attr;
                    }
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_1)), a_1_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_2)), a_2_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_2)), a_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_1)), a_1_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = base.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id28_FrameRateLimit) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        // FrameRateLimit is a float and may carry decimals such as 12.5.
                        // BitrateLimit is an Int32 and rejects them.
                        o.FrameRateLimit = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id29_BitrateLimit) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        o.BitrateLimit = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        a_1 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_1)), a_1_0, typeof(System.Xml.XmlElement))));
                        a_1[a_1_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:FrameRateLimit, http://www.onvif.org/ver10/schema:BitrateLimit");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_2)), a_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_1)), a_1_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads Width and Height as Int32 values and keeps other attributes and elements as open
        /// content. Example: children Width 1920 and Height 1080 set both properties. A second
        /// Width, or an unknown child such as Depth, goes into Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoResolution2 Read80_VideoResolution2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && ((xsiType != null) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id30_VideoResolution2) == false) 
                        || (object.ReferenceEquals(xsiType.Namespace, this.id6_Item) == false))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoResolution2 o = new Ion.Services.Web.OnVif.Common.VideoResolution2();
            System.Xml.XmlElement[] a_1 = null;
            int a_1_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int a_2_0 = 0;

            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((System.Array)(a_2)), a_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2[a_2_0++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_1)), a_1_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_2)), a_2_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_2)), a_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_1)), a_1_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = base.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Width and Height must be in namespace id6_Item; the same names in another
                    // namespace become open content.
                    if (((paramsRead[0] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id31_Width) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        o.Width = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id32_Height) == true) 
                                && (object.ReferenceEquals(this.Reader.NamespaceURI, this.id6_Item) == true)))) {
                        o.Height = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        a_1 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(((System.Array)(a_1)), a_1_0, typeof(System.Xml.XmlElement))));
                        a_1[a_1_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(((System.Array)(a_2)), a_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(((System.Array)(a_1)), a_1_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Nothing is registered here, so reading relies only on the direct method calls and the
        /// names set in InitIDs.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace that the Read methods compare to the reader's NameTable
        /// and keeps the returned instance. The XmlReader returns LocalName and NamespaceURI from
        /// that same table, so object.ReferenceEquals works as a string comparison. A name missing
        /// here would never match and would fall to UnknownNode or open content.
        /// </summary>
        protected override void InitIDs() {
            this.id19_Port = this.Reader.NameTable.Add(@"Port");
            this.id16_Quality = this.Reader.NameTable.Add(@"Quality");
            this.id32_Height = this.Reader.NameTable.Add(@"Height");
            this.id9_Profile = this.Reader.NameTable.Add(@"Profile");
            this.id17_MulticastConfiguration = this.Reader.NameTable.Add(@"MulticastConfiguration");
            this.id2_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            this.id24_IPv4Address = this.Reader.NameTable.Add(@"IPv4Address");
            this.id29_BitrateLimit = this.Reader.NameTable.Add(@"BitrateLimit");
            this.id21_AutoStart = this.Reader.NameTable.Add(@"AutoStart");
            this.id15_Multicast = this.Reader.NameTable.Add(@"Multicast");
            this.id31_Width = this.Reader.NameTable.Add(@"Width");
            this.id3_Item = this.Reader.NameTable.Add(@"");
            this.id27_ConstantBitRate = this.Reader.NameTable.Add(@"ConstantBitRate");
            this.id22_IPAddress = this.Reader.NameTable.Add(@"IPAddress");
            this.id7_token = this.Reader.NameTable.Add(@"token");
            this.id23_Type = this.Reader.NameTable.Add(@"Type");
            this.id11_UseCount = this.Reader.NameTable.Add(@"UseCount");
            this.id10_Name = this.Reader.NameTable.Add(@"Name");
            this.id12_Encoding = this.Reader.NameTable.Add(@"Encoding");
            this.id30_VideoResolution2 = this.Reader.NameTable.Add(@"VideoResolution2");
            this.id8_GovLength = this.Reader.NameTable.Add(@"GovLength");
            this.id26_VideoRateControl2 = this.Reader.NameTable.Add(@"VideoRateControl2");
            this.id6_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id18_Address = this.Reader.NameTable.Add(@"Address");
            this.id25_IPv6Address = this.Reader.NameTable.Add(@"IPv6Address");
            this.id20_TTL = this.Reader.NameTable.Add(@"TTL");
            this.id5_VideoEncoder2Configuration = this.Reader.NameTable.Add(@"VideoEncoder2Configuration");
            this.id28_FrameRateLimit = this.Reader.NameTable.Add(@"FrameRateLimit");
            this.id13_Resolution = this.Reader.NameTable.Add(@"Resolution");
            this.id14_RateControl = this.Reader.NameTable.Add(@"RateControl");
            this.id4_Configurations = this.Reader.NameTable.Add(@"Configurations");
            this.id1_Item = this.Reader.NameTable.Add(@"GetVideoEncoderConfigurationsResponse");
        }
    }
}
