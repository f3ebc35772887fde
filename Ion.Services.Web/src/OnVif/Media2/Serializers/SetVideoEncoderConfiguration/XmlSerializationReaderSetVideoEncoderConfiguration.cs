/*
 * Reads an ONVIF Media2 SetVideoEncoderConfiguration request from XML into an object graph, and
 * plugs that reader and a matching writer into the XmlSerializer extension points. Read84 is the
 * entry point. It checks the root element and hands off to Read83, which calls Read82 for the
 * encoder configuration. Read82 then calls Read80, Read81 and Read4; Read4 calls Read3, and Read3
 * calls Read2 for the address type. Element, attribute and namespace names are compared by
 * reference against strings that InitIDs interns into the reader's name table, so InitIDs must run
 * before any Read method. Except for the root and IPAddress, each nested reader marks the members
 * it has seen in a bool array and collects unrecognized attributes and child elements into AnyAttr
 * and Any instead of dropping them.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.SetVideoEncoderConfiguration {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// <para>A class that supports the Framework infrastructure and is not intended to be used directly from your code.</para>
    /// </summary>
    public class XmlSerializationReaderSetVideoEncoderConfiguration : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idN field holds a name or namespace string that InitIDs interns into the reader's
        /// name table. The Read methods compare Reader.LocalName and Reader.NamespaceURI against
        /// these fields by reference. That only works because the reader returns names atomized
        /// through the same table.
        /// </summary>
        private string id19_Port;

        private string id16_Quality;

        private string id32_Height;

        private string id9_Profile;

        private string id17_MulticastConfiguration;

        /// <summary>
        /// Holds the ver20 media wsdl namespace; both the root SetVideoEncoderConfiguration element
        /// and its Configuration child must be in it to be recognized.
        /// </summary>
        private string id2_Item;

        private string id24_IPv4Address;

        private string id29_BitrateLimit;

        private string id21_AutoStart;

        private string id15_Multicast;

        private string id31_Width;

        /// <summary>
        /// Used as the namespace that the token, GovLength, Profile and ConstantBitRate attributes
        /// must carry, and as the xsi:type name accepted for the root; its text is set in InitIDs.
        /// </summary>
        private string id3_Item;

        private string id27_ConstantBitRate;

        private string id22_IPAddress;

        private string id7_token;

        private string id23_Type;

        private string id11_UseCount;

        private string id4_Configuration;

        private string id10_Name;

        private string id12_Encoding;

        private string id8_GovLength;

        private string id26_VideoRateControl2;

        /// <summary>
        /// Holds the ver10 schema namespace that each recognized child element below Configuration
        /// must carry, and that each xsi:type check other than the root's expects.
        /// </summary>
        private string id6_Item;

        private string id18_Address;

        private string id25_IPv6Address;

        private string id20_TTL;

        private string id1_SetVideoEncoderConfiguration;

        private string id5_VideoEncoder2Configuration;

        private string id28_FrameRateLimit;

        private string id13_Resolution;

        private string id14_RateControl;

        private string id30_VideoResolution2;
        
        /// <summary>
        /// Entry point that Deserialize calls; returns the parsed request as object, or null when
        /// no element was found. MoveToContent first skips declarations, comments, processing
        /// instructions and whitespace so that the checks see the root.
        /// </summary>
        public object Read84_SetVideoEncoderConfiguration() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The root must match both the SetVideoEncoderConfiguration name and the media
                // wsdl namespace; the right name in the ver10 schema namespace, for example, fails
                // here and throws.
                if (((object)(Reader.LocalName) == (object)(this.id1_SetVideoEncoderConfiguration) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // Passing isNullable false means xsi:nil is not consulted for the root;
                    // passing checkType true makes Read83 validate any xsi:type it carries.
                    o = this.Read83_SetVideoEncoderConfiguration(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // There is no element to read, for example on an empty or already consumed stream.
                // The node is reported with the expected qualified name, and o stays null.
                this.UnknownNode(null, @"http://www.onvif.org/ver20/media/wsdl:SetVideoEncoderConfiguration");
            }
            return ((object)(o));
        }

        /// <summary>
        /// Builds the request object from the current element, whose single recognized child is
        /// Configuration. The flags say whether xsi:nil is honoured and whether a present xsi:type
        /// must match; the type check runs before the nil result is returned.
        /// </summary>
        private Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration Read83_SetVideoEncoderConfiguration(bool isNullable, bool checkType) {
            // The xsi:type attribute is only looked up when checkType is true.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                // A missing xsi:type is accepted. A present one must match by name and namespace,
                // or an unknown-type exception is thrown before any object is created.
                if (((object)(xsiType) == (object)(null)) || ((object)(xsiType.Name) == (object)(this.id3_Item) && (object)(xsiType.Namespace) == (object)(this.id2_Item))) {
                }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            // Only reachable when isNullable is true and ReadNull found the element marked nil;
            // null is returned and no children are read.
            if ((isNull == true)) {
                return null;
            }
            // Created before attributes and children are examined, so an empty element still
            // returns an instance with its constructed defaults.
            Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration o = new Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration();
            // One flag per recognized child; only index 0, for Configuration, is used here.
            bool[] paramsRead = new bool[1];
            // Any attribute other than a namespace declaration goes to UnknownNode; this type
            // keeps no extra attributes.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Returns the reader from the attributes to the element itself so that IsEmptyElement
            // and ReadStartElement act on it.
            Reader.MoveToElement();
            // A self-closing element such as <SetVideoEncoderConfiguration/> yields an object with
            // Configuration left unset. Skip moves past it, so no end tag is expected.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            // Consumes the start tag; the loop then walks the children until the matching end tag
            // or the end of input.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // The iteration counter and this snapshot of the reader position feed
            // CheckReaderCount, which guards the loop against spinning when a pass fails to
            // advance the reader.
            int readerCount0 = this.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first Configuration is stored; the flag check sends a second one to
                    // UnknownNode instead of letting it overwrite the first.
                    if (((!paramsRead[0] && (object)(Reader.LocalName) == (object)(this.id4_Configuration)) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // Read82 consumes the whole Configuration subtree and leaves the reader
                        // after its end tag.
                        o.Configuration = this.Read82_VideoEncoder2Configuration(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Configuration");
                    }
                }
                else {
                    // Text, CDATA and other non-element content between children is reported as
                    // unknown, with Configuration named as the expected element.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Configuration");
                }
                // Skips whitespace and comments so the loop condition tests the next meaningful
                // node.
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the end tag of the request element, balancing ReadStartElement above.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a VideoEncoder2Configuration. Token, GovLength and Profile come from attributes;
        /// Name, UseCount, Encoding and Quality are read as text; Resolution, RateControl and
        /// Multicast go to Read80, Read81 and Read4, and anything else is kept. Each nested reader
        /// consumes its own subtree.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration Read82_VideoEncoder2Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                // Same xsi:type rule as for the root, but against VideoEncoder2Configuration in
                // the ver10 schema namespace; an xsi:type naming another type throws before any
                // attribute is read.
                if (((object)(xsiType) == (object)(null)) || ((object)(xsiType.Name) == (object)(this.id5_VideoEncoder2Configuration) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration o = new Ion.Services.Web.OnVif.Common.VideoEncoder2Configuration();
            // Growable buffers for unrecognized child elements and attributes. They stay null
            // until something is captured, and ShrinkArray trims them to the used count when they
            // are copied into Any and AnyAttr.
            System.Xml.XmlElement[] paramsReadAsElements = null;
            int paramsReadAsElementsCount = 0;
            System.Xml.XmlAttribute[] paramsReadAsAttributes = null;
            int paramsReadAsAttributesCount = 0;
            // Flags mark members already read: 0 Name, 1 UseCount, 2 token, 3 Encoding, 4
            // Resolution, 5 RateControl, 6 Multicast, 7 Quality, 9 GovLength, 10 Profile. A
            // repeated child element fails its flag test and falls through to capture.
            bool[] paramsRead = new bool[12];
            while (Reader.MoveToNextAttribute()) {
                // Attributes are matched by local name plus the namespace in id3_Item. A token
                // attribute carrying a different namespace fails this test and is kept in AnyAttr
                // instead.
                if (((!paramsRead[2] 
                            && (object)(Reader.LocalName) == (object)(this.id7_token)) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else {
                    if (((!paramsRead[9] 
                                && (object)(Reader.LocalName) == (object)(this.id8_GovLength)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                        // XmlConvert.ToInt32 parses the text as an XML Schema int. GovLength="30"
                        // gives 30, while "30.0" or a value above Int32.MaxValue throws. The
                        // Specified flag records that the attribute was present.
                        o.GovLength = System.Xml.XmlConvert.ToInt32(Reader.Value);
                        o.GovLengthSpecified = true;
                        paramsRead[9] = true;
                    }
                    else {
                        // Profile is kept as the raw attribute text, with no conversion.
                        if (((!paramsRead[10] 
                                    && (object)(Reader.LocalName) == (object)(this.id9_Profile)) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                            o.Profile = Reader.Value;
                            paramsRead[10] = true;
                        }
                        else {
                            // Any other attribute, apart from namespace declarations, is
                            // materialized as an XmlAttribute through the shared Document. It is
                            // passed to ParseWsdlArrayType first, then appended to the attribute
                            // buffer.
                            if (!this.IsXmlnsAttribute(Reader.Name)) {
                                System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                                this.ParseWsdlArrayType(attr);
                                // EnsureArrayIndex returns a buffer large enough to store at the
                                // current count, possibly a new larger copy, so its result must be
                                // reassigned before the store.
                                paramsReadAsAttributes = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute))));
                                paramsReadAsAttributes[paramsReadAsAttributesCount++] = attr;
                            }
                        }
                    }
                }
            }
            // All attributes have been read at this point, so AnyAttr gets its contents here. Any
            // still reflects an empty buffer and is reassigned after the children are read.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing configuration only the attribute data is set; Name, Encoding and
            // the nested objects stay as constructed.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Children are tried in a fixed chain of name, namespace and flag tests, so their
                // order in the document does not matter.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (object)(Reader.LocalName) == (object)(this.id10_Name)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // ReadElementString returns the element's text and moves past its end tag;
                        // it throws if the element contains child elements.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && (object)(Reader.LocalName) == (object)(this.id11_UseCount)) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            // The UseCount text must parse as an Int32; <UseCount>2</UseCount>
                            // gives 2, and an empty element throws a format error.
                            o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[3] 
                                        && (object)(Reader.LocalName) == (object)(this.id12_Encoding)) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                // Encoding is taken verbatim as a string; no set of allowed values
                                // is checked in this method.
                                o.Encoding = Reader.ReadElementString();
                                paramsRead[3] = true;
                            }
                            else {
                                if (((!paramsRead[4] 
                                            && (object)(Reader.LocalName) == (object)(this.id13_Resolution)) 
                                            && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                    // Resolution is read as a nested object; a second Resolution
                                    // element fails the flag test and is captured raw into Any
                                    // instead.
                                    o.Resolution = this.Read80_VideoResolution2(false, true);
                                    paramsRead[4] = true;
                                }
                                else {
                                    if (((!paramsRead[5] 
                                                && (object)(Reader.LocalName) == (object)(this.id14_RateControl)) 
                                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                        // RateControl goes to Read81, which also handles the
                                        // ConstantBitRate attribute and keeps any extra content of
                                        // its own.
                                        o.RateControl = this.Read81_VideoRateControl2(false, true);
                                        paramsRead[5] = true;
                                    }
                                    else {
                                        if (((!paramsRead[6] 
                                                    && (object)(Reader.LocalName) == (object)(this.id15_Multicast)) 
                                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                            // Multicast goes to Read4, which reads the address
                                            // through Read3 and Read2 in turn.
                                            o.Multicast = this.Read4_MulticastConfiguration(false, true);
                                            paramsRead[6] = true;
                                        }
                                        else {
                                            if (((!paramsRead[7] 
                                                        && (object)(Reader.LocalName) == (object)(this.id16_Quality)) 
                                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                                // Quality is parsed as an XML Schema float with
                                                // invariant rules. "4.5" gives 4.5, and INF, -INF
                                                // and NaN are also accepted, while a comma decimal
                                                // such as "4,5" throws.
                                                o.Quality = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                                                paramsRead[7] = true;
                                            }
                                            else {
                                                // Unrecognized or repeated child elements in any
                                                // namespace are read whole by ReadXmlNode as
                                                // XmlElement objects. They are appended to the
                                                // element buffer, so extension content is kept on
                                                // the object rather than discarded.
                                                paramsReadAsElements = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement))));
                                                paramsReadAsElements[paramsReadAsElementsCount++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Non-element content such as stray text is reported as unknown, together with
                    // the list of child names this type expects.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Resolution, http://www.onvif.org/ver10/schema:RateControl, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:Quality");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Both arrays are reassigned after the loop because elements captured inside it were
            // added after the earlier assignment.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a MulticastConfiguration. Address goes through Read3, while Port, TTL and
        /// AutoStart are simple values. Every attribute except namespace declarations, and every
        /// other child element, is kept in AnyAttr and Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read4_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == (object)(null)) || ((object)(xsiType.Name) == (object)(this.id17_MulticastConfiguration) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] paramsReadAsElements = null;
            int paramsReadAsElementsCount = 0;
            System.Xml.XmlAttribute[] paramsReadAsAttributes = null;
            int paramsReadAsAttributesCount = 0;
            // Flags 0 to 3 mark Address, Port, TTL and AutoStart as read, so a repeat of any of
            // them is captured into Any.
            bool[] paramsRead = new bool[6];
            // This type recognizes no attributes, so every attribute that is not a namespace
            // declaration is captured.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    paramsReadAsAttributes = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute))));
                    paramsReadAsAttributes[paramsReadAsAttributesCount++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (object)(Reader.LocalName) == (object)(this.id18_Address)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // Address is a nested object. Its reader, unlike this one, passes unknown
                        // content to UnknownNode rather than keeping it.
                        o.Address = this.Read3_IPAddress(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && (object)(Reader.LocalName) == (object)(this.id19_Port)) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            // Port and TTL accept any Int32 text; <Port>8600</Port> gives 8600,
                            // and non-integer text throws.
                            o.Port = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[2] 
                                        && (object)(Reader.LocalName) == (object)(this.id20_TTL)) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                o.TTL = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                if (((!paramsRead[3] 
                                            && (object)(Reader.LocalName) == (object)(this.id21_AutoStart)) 
                                            && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                    // AutoStart follows XML Schema boolean rules: "true" and "1"
                                    // give true, "false" and "0" give false, and "True" or "yes"
                                    // throws.
                                    o.AutoStart = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    // Unrecognized or repeated children are read whole and
                                    // appended to the element buffer for Any.
                                    paramsReadAsElements = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement))));
                                    paramsReadAsElements[paramsReadAsElementsCount++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                }
                            }
                        }
                    }
                }
                else {
                    // Non-element content is reported as unknown, listing the four expected child
                    // names.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an IPAddress whose Type, IPv4Address and IPv6Address children are recognized.
        /// Unlike the other nested types it keeps no extension content: extra attributes and
        /// elements go to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read3_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == (object)(null)) || ((object)(xsiType.Name) == (object)(this.id22_IPAddress) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPAddress o = new Ion.Services.Web.OnVif.Common.IPAddress();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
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
            int readerCount3 = this.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (object)(Reader.LocalName) == (object)(this.id23_Type)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // The Type text is mapped to the enum by Read2, which throws for anything
                        // other than the two exact spellings.
                        o.Type = this.Read2_IPType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && (object)(Reader.LocalName) == (object)(this.id24_IPv4Address)) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            o.IPv4Address = CollapseWhitespace(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if (((!paramsRead[2] 
                                        && (object)(Reader.LocalName) == (object)(this.id25_IPv6Address)) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                o.IPv6Address = CollapseWhitespace(Reader.ReadElementString());
                                paramsRead[2] = true;
                            }
                            else {
                                // A repeated or unexpected child element, such as a second
                                // IPv4Address, is passed to UnknownNode instead of being stored.
                                this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps the Type text to IPType by exact, case-sensitive match. "IPv4" and "IPv6" succeed,
        /// while "ipv4" or " IPv4 " with spaces throws an unknown-constant exception naming IPType.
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
        /// Reads a VideoRateControl2. ConstantBitRate comes from an attribute and FrameRateLimit
        /// and BitrateLimit from child elements; all other attributes and children are kept in
        /// AnyAttr and Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoRateControl2 Read81_VideoRateControl2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == (object)(null)) || ((object)(xsiType.Name) == (object)(this.id26_VideoRateControl2) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoRateControl2 o = new Ion.Services.Web.OnVif.Common.VideoRateControl2();
            System.Xml.XmlElement[] paramsReadAsElements = null;
            int paramsReadAsElementsCount = 0;
            System.Xml.XmlAttribute[] paramsReadAsAttributes = null;
            int paramsReadAsAttributesCount = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                // ConstantBitRate is the only attribute this type recognizes; flag 3 prevents it
                // from being matched a second time.
                if ((!paramsRead[3] 
                            && ((object)(Reader.LocalName) == (object)(this.id27_ConstantBitRate) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // Parsed by XML Schema boolean rules, so ConstantBitRate="1" gives true.
                    // ConstantBitRateSpecified is set only when the attribute is present.
                    o.ConstantBitRate = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.ConstantBitRateSpecified = true;
                    paramsRead[3] = true;
                }
                else {
                    if (!this.IsXmlnsAttribute(Reader.Name)) {
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                        this.ParseWsdlArrayType(attr);
                        paramsReadAsAttributes = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute))));
                        paramsReadAsAttributes[paramsReadAsAttributesCount++] = attr;
                    }
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (object)(Reader.LocalName) == (object)(this.id28_FrameRateLimit)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // FrameRateLimit is a float: "25" gives 25.0 and "12.5" gives 12.5.
                        o.FrameRateLimit = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && (object)(Reader.LocalName) == (object)(this.id29_BitrateLimit)) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            // BitrateLimit must be integer text: <BitrateLimit>4096</BitrateLimit>
                            // gives 4096, while "4096.5" throws.
                            o.BitrateLimit = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            // Unrecognized or repeated children are read whole and appended to the
                            // element buffer for Any.
                            paramsReadAsElements = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement))));
                            paramsReadAsElements[paramsReadAsElementsCount++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:FrameRateLimit, http://www.onvif.org/ver10/schema:BitrateLimit");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a VideoResolution2 whose Width and Height children are Int32 values. Every
        /// attribute except namespace declarations, and any other child, is kept in AnyAttr and
        /// Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoResolution2 Read80_VideoResolution2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == (object)(null)) || ((object)(xsiType.Name) == (object)(this.id30_VideoResolution2) && (object)(xsiType.Namespace) == (object)(this.id6_Item))) {
                }
                else throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoResolution2 o = new Ion.Services.Web.OnVif.Common.VideoResolution2();
            System.Xml.XmlElement[] paramsReadAsElements = null;
            int paramsReadAsElementsCount = 0;
            System.Xml.XmlAttribute[] paramsReadAsAttributes = null;
            int paramsReadAsAttributesCount = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    paramsReadAsAttributes = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute))));
                    paramsReadAsAttributes[paramsReadAsAttributesCount++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = this.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (object)(Reader.LocalName) == (object)(this.id31_Width)) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        // <Width>1920</Width><Height>1080</Height> gives Width 1920 and Height
                        // 1080; a missing child leaves that property as constructed.
                        o.Width = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((!paramsRead[1] 
                                    && (object)(Reader.LocalName) == (object)(this.id32_Height)) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            o.Height = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            // A repeated Width or Height, or any other child, is captured raw into
                            // Any rather than overwriting the value already read.
                            paramsReadAsElements = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement))));
                            paramsReadAsElements[paramsReadAsElementsCount++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(paramsReadAsAttributes, paramsReadAsAttributesCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(paramsReadAsElements, paramsReadAsElementsCount, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Nothing is registered here; the Read methods call each other directly.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Interns every name and namespace used by the Read methods into the reader's name table.
        /// NameTable.Add returns the table's single instance of each string, which is what makes
        /// the reference comparisons work. A newly recognized name needs a field assigned here, or
        /// its comparison cannot match.
        /// </summary>
        protected override void InitIDs() {
            this.id19_Port = Reader.NameTable.Add(@"Port");
            this.id16_Quality = Reader.NameTable.Add(@"Quality");
            this.id32_Height = Reader.NameTable.Add(@"Height");
            this.id9_Profile = Reader.NameTable.Add(@"Profile");
            this.id17_MulticastConfiguration = Reader.NameTable.Add(@"MulticastConfiguration");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            this.id24_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
            this.id29_BitrateLimit = Reader.NameTable.Add(@"BitrateLimit");
            this.id21_AutoStart = Reader.NameTable.Add(@"AutoStart");
            this.id15_Multicast = Reader.NameTable.Add(@"Multicast");
            this.id31_Width = Reader.NameTable.Add(@"Width");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id27_ConstantBitRate = Reader.NameTable.Add(@"ConstantBitRate");
            this.id22_IPAddress = Reader.NameTable.Add(@"IPAddress");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id23_Type = Reader.NameTable.Add(@"Type");
            this.id11_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id4_Configuration = Reader.NameTable.Add(@"Configuration");
            this.id10_Name = Reader.NameTable.Add(@"Name");
            this.id12_Encoding = Reader.NameTable.Add(@"Encoding");
            this.id8_GovLength = Reader.NameTable.Add(@"GovLength");
            this.id26_VideoRateControl2 = Reader.NameTable.Add(@"VideoRateControl2");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id18_Address = Reader.NameTable.Add(@"Address");
            this.id25_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            this.id20_TTL = Reader.NameTable.Add(@"TTL");
            this.id1_SetVideoEncoderConfiguration = Reader.NameTable.Add(@"SetVideoEncoderConfiguration");
            this.id5_VideoEncoder2Configuration = Reader.NameTable.Add(@"VideoEncoder2Configuration");
            this.id28_FrameRateLimit = Reader.NameTable.Add(@"FrameRateLimit");
            this.id13_Resolution = Reader.NameTable.Add(@"Resolution");
            this.id14_RateControl = Reader.NameTable.Add(@"RateControl");
            this.id30_VideoResolution2 = Reader.NameTable.Add(@"VideoResolution2");
        }
    }
    
    /// <summary>
    /// Binds the XmlSerializer base to this request's reader and writer classes; each call to
    /// CreateReader or CreateWriter returns a new instance.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetVideoEncoderConfiguration();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetVideoEncoderConfiguration();
        }
    }
    
    /// <summary>
    /// <para>A class that supports the Framework infrastructure and is not intended to be used directly from your code.</para>
    /// </summary>
    public sealed class SetVideoEncoderConfigurationSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Only a start element named SetVideoEncoderConfiguration in the media wsdl namespace
        /// qualifies. IsStartElement moves to content first, so leading whitespace or comments do
        /// not block the check.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"SetVideoEncoderConfiguration", @"http://www.onvif.org/ver20/media/wsdl");
        }
        
        /// <summary>
        /// The cast relies on the writer having been created by CreateWriter above.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetVideoEncoderConfiguration)(writer)).Write84_SetVideoEncoderConfiguration(objectToSerialize);
        }
        
        /// <summary>
        /// The cast relies on the reader having been created by CreateReader above; the result is
        /// null when no root element was found.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetVideoEncoderConfiguration)(reader)).Read84_SetVideoEncoderConfiguration();
        }
    }
    
    /// <summary>
    /// <para>A class that supports the Framework infrastructure and is not intended to be used directly from your code.</para>
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Lazily built lookup tables, all keyed by the same type-and-namespace string; each stays
        /// null until its property is first read.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access creates a new reader, so no parsing state is shared through this property.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetVideoEncoderConfiguration();
            }
        }
        
        /// <summary>
        /// Each access creates a new writer, matching the Reader property.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetVideoEncoderConfiguration();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key joins the type's full name, the media wsdl namespace and a False
                    // flag, and maps it to the name of the entry reader method above.
                    _tmp[@"Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read84_SetVideoEncoderConfiguration";
                    // The second null check keeps a table that is already stored rather than
                    // replacing it; the stored table is then returned on later accesses.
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
                    // Mirrors the read table, with the same key mapped to the name of the writer
                    // entry method.
                    _tmp[@"Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write84_SetVideoEncoderConfiguration";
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
                    // Maps the same key to a serializer instance, created once when the table is
                    // first built and reused afterwards.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration:http://www.onvif.org/ver20/media/wsdl::False:", new SetVideoEncoderConfigurationSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Uses an exact type comparison, so a class derived from SetVideoEncoderConfiguration
        /// returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the one supported type and null for any other, matching
        /// CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media2.SetVideoEncoderConfiguration))) {
                return new SetVideoEncoderConfigurationSerializer();
            }
            return null;
        }
    }
}
