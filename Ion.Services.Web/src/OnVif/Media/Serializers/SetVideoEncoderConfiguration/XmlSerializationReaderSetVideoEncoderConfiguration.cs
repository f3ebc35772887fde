/*
 * Turns an XML SetVideoEncoderConfiguration request into an object tree, reading it node by node
 * from the base XmlSerializationReader's Reader. The public entry Read76 checks the root element
 * and passes it to Read75, which reads the request wrapper and calls Read74 for the nested
 * configuration. Read74 in turn calls the readers for resolution, rate control, MPEG4, H264 and
 * multicast settings, and Read6 calls Read5 for the address. Text-valued enums are mapped by small
 * string switches that throw on any value they don't list. Element and namespace names are
 * compared by reference against strings that InitIDs adds to the reader's name table, so InitIDs
 * must have run on the same Reader before any Read method is used.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.SetVideoEncoderConfiguration {
    using System.Xml;
    using System;
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Common;
    
    
    /// <summary>
    /// Apart from the Reader position, the only state the Read methods share is the set of
    /// name-table strings below. InitIDs sets them, and each Read method only compares against
    /// them.
    /// </summary>
    public class XmlSerializationReaderSetVideoEncoderConfiguration : System.Xml.Serialization.XmlSerializationReader {
        
        private string id24_IPAddress;
        
        /// <summary>
        /// Serves two purposes: it is the namespace the token attribute must have, and the only
        /// xsi:type name Read75 accepts for the request wrapper.
        /// </summary>
        private string id3_Item;
        
        private string id4_Configuration;
        
        private string id8_token;
        
        private string id1_SetVideoEncoderConfiguration;
        
        private string id38_Width;
        
        private string id33_VideoRateControl;
        
        private string id23_AutoStart;
        
        private string id15_MPEG4;
        
        private string id14_RateControl;
        
        private string id29_GovLength;
        
        private string id19_MulticastConfiguration;
        
        /// <summary>
        /// Namespace string for the media WSDL namespace. The request root and its two direct
        /// children, Configuration and ForcePersistence, are matched against it.
        /// </summary>
        private string id2_Item;
        
        private string id22_TTL;
        
        private string id28_H264Configuration;
        
        private string id5_ForcePersistence;
        
        private string id27_IPv6Address;
        
        private string id6_VideoEncoderConfiguration;
        
        private string id9_Name;
        
        private string id26_IPv4Address;
        
        private string id35_EncodingInterval;
        
        private string id34_FrameRateLimit;
        
        private string id31_Mpeg4Configuration;
        
        private string id12_Resolution;
        
        private string id36_BitrateLimit;
        
        private string id37_VideoResolution;
        
        private string id18_SessionTimeout;
        
        private string id25_Type;
        
        private string id32_Mpeg4Profile;
        
        /// <summary>
        /// Namespace string for the shared schema namespace. Every element inside Configuration, at
        /// any depth, is matched against it.
        /// </summary>
        private string id7_Item;
        
        private string id30_H264Profile;
        
        private string id21_Port;
        
        private string id39_Height;
        
        private string id16_H264;
        
        private string id10_UseCount;
        
        private string id11_Encoding;
        
        private string id20_Address;
        
        private string id17_Multicast;
        
        private string id13_Quality;
        
        /// <summary>
        /// Public entry point. It skips to the first content node. If that node is an element, its
        /// local name and namespace must both match the request wrapper, or a
        /// CreateUnknownNodeException is thrown. If the reader is on something other than an
        /// element, for example at end of input, the node is passed to UnknownNode and null is
        /// returned, so callers must handle a null result.
        /// </summary>
        public object Read76_SetVideoEncoderConfiguration() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference equality is enough here because LocalName and NamespaceURI come from
                // the same name table that InitIDs filled. A string built some other way, even
                // with equal text, would not match.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_SetVideoEncoderConfiguration) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // Both flags are false, so the root is checked neither for xsi:nil nor for
                    // xsi:type.
                    o = this.Read75_SetVideoEncoderConfiguration(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:SetVideoEncoderConfiguration");
            }
            return o;
        }
        
        /// <summary>
        /// Builds the request object from the current element. With isNullable it honours xsi:nil
        /// and returns null. With checkType it rejects any xsi:type other than the expected one.
        /// Attributes other than namespace declarations go to UnknownNode. The children
        /// Configuration and ForcePersistence are each read at most once, in any order. Anything
        /// else, including a second copy of either, goes to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration Read75_SetVideoEncoderConfiguration(bool isNullable, bool checkType) {
            // GetXsiType is consulted only when checkType is set. Otherwise xsiType stays null and
            // the type test below passes.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            // An absent xsi:type passes. A present one must match both name and namespace, or
            // CreateUnknownTypeException is thrown before any object is created.
            if (((xsiType == null) 
                        || (false 
                            || ((object)(xsiType.Name) == (object)(this.id3_Item) 
                                && (object)(xsiType.Namespace) == (object)(this.id2_Item))))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration o;
            o = new Ion.Services.Web.OnVif.Media.SetVideoEncoderConfiguration();
            // One flag per child, so a repeated child is not read twice: index 0 is Configuration
            // and index 1 is ForcePersistence.
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            // The attribute scan leaves the reader on an attribute, so it must return to the
            // element before checking IsEmptyElement or reading content.
            this.Reader.MoveToElement();
            // A self-closing element has no children and no end tag. Skip consumes it, and the
            // object keeps its default property values.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // These two values are handed to CheckReaderCount on every pass. They let it compare
            // the reader's progress between iterations, so a pass that consumes nothing cannot
            // loop forever.
            int whileIterations102 = 0;
            int readerCount103 = this.ReaderCount;
            // The loop stops at the wrapper's end tag, or at None if the input runs out before it.
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id4_Configuration) && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.Configuration = this.Read74_VideoEncoderConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id5_ForcePersistence) && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0. Any other text throws
                        // a FormatException, which aborts the whole read.
                        o.ForcePersistence = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media/wsdl:ForcePersistence");
                    }
                }
                else {
                    // Text, comments and other non-element children reach this branch and are also
                    // passed to UnknownNode.
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media/wsdl:ForcePersistence");
                }
                // Skips whitespace and other ignorable nodes, so the loop condition sees the next
                // element or end tag.
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations102, ref readerCount103);
            }
            // Consumes the wrapper's end tag, leaving the reader on whatever follows it.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the nested configuration. Unlike most readers here, it keeps unknown content:
        /// unmatched attributes are loaded as XmlAttribute nodes into AnyAttr, and unmatched child
        /// elements, including repeats of known ones, are loaded as XmlElement nodes into Any.
        /// Known children are taken by name, in any order, each at most once. The token attribute
        /// maps to token.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration Read74_VideoEncoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            if (((xsiType == null) 
                        || (false 
                            || ((object)(xsiType.Name) == (object)(this.id6_VideoEncoderConfiguration) 
                                && (object)(xsiType.Namespace) == (object)(this.id7_Item))))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.VideoEncoderConfiguration();
            // a_1_0 with count ca_1_0 collects unmatched child elements, and a_3_0 with count
            // ca_3_0 collects unmatched attributes. The counts, not the array lengths, say how
            // many entries are valid.
            System.Xml.XmlElement[] a_1_0 = null;
            int ca_1_0 = 0;
            System.Xml.XmlAttribute[] a_3_0 = null;
            int ca_3_0 = 0;
            // Index 2 is the token attribute. Indices 0, 1 and 3 to 10 are the child elements, in
            // the order they are tested below.
            bool[] paramsRead = new bool[13];
            while (this.Reader.MoveToNextAttribute()) {
                // The token attribute is matched by local name and by the id3_Item namespace. Only
                // its first occurrence is stored, as a plain string with no conversion.
                if ((!paramsRead[2] 
                            && ((object)(this.Reader.LocalName) == (object)(this.id8_token) 
                                && (object)(this.Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.token = this.Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Document.ReadNode turns the current attribute into an XmlAttribute belonging
                    // to the reader's document. ParseWsdlArrayType then gives that attribute the
                    // base class's special handling for WSDL array-type annotations.
                    System.Xml.XmlAttribute a_3_0_0 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(a_3_0_0);
                    // EnsureArrayIndex returns an array long enough to hold index ca_3_0, growing
                    // it if needed. The post-increment then stores the attribute and counts it.
                    // For example, after two extra attributes ca_3_0 is 2, while the array itself
                    // may be longer.
                    a_3_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3_0, (ca_3_0), typeof(System.Xml.XmlAttribute))));
                    a_3_0[ca_3_0++] = a_3_0_0;
                }
            }
            // Assigned here so an empty element still gets its attribute list. ShrinkArray trims
            // each buffer to its count. With the nullable flag set, a buffer that was never
            // allocated yields null rather than an empty array.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                // Reassigned after Skip from the same buffers, so the values match those set just
                // above.
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations104 = 0;
            int readerCount105 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each branch tests its flag first. The first matching element is taken, and a
                    // duplicate falls through to the Any capture at the end of the chain.
                    if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id9_Name) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.Name = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id10_UseCount) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // UseCount is parsed as a 32-bit integer. Text such as 3.5, or a value
                        // outside the Int32 range, throws and ends the read.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[3] && ((object)(this.Reader.LocalName) == (object)(this.id11_Encoding) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // The element text is read as a raw string and mapped by Read67 with an
                        // exact match. No trimming happens first, so a padded value such as " H264
                        // " reaches the default case and throws.
                        o.Encoding = this.Read67_VideoEncoding(this.Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if ((!paramsRead[4] && ((object)(this.Reader.LocalName) == (object)(this.id12_Resolution) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Complex children are read by nested calls, each of which consumes the
                        // whole child element including its end tag. That leaves the reader where
                        // this loop expects it.
                        o.Resolution = this.Read68_VideoResolution(false, false);
                        paramsRead[4] = true;
                    }
                    else if ((!paramsRead[5] && ((object)(this.Reader.LocalName) == (object)(this.id13_Quality) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // ToSingle uses XML number syntax, so only a dot works as the decimal
                        // separator, never a comma. INF, -INF and NaN are also accepted.
                        o.Quality = System.Xml.XmlConvert.ToSingle(this.Reader.ReadElementString());
                        paramsRead[5] = true;
                    }
                    else if ((!paramsRead[6] && ((object)(this.Reader.LocalName) == (object)(this.id14_RateControl) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.RateControl = this.Read69_VideoRateControl(false, false);
                        paramsRead[6] = true;
                    }
                    else if ((!paramsRead[7] && ((object)(this.Reader.LocalName) == (object)(this.id15_MPEG4) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.MPEG4 = this.Read71_Mpeg4Configuration(false, false);
                        paramsRead[7] = true;
                    }
                    else if ((!paramsRead[8] && ((object)(this.Reader.LocalName) == (object)(this.id16_H264) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.H264 = this.Read73_H264Configuration(false, false);
                        paramsRead[8] = true;
                    }
                    else if ((!paramsRead[9] && ((object)(this.Reader.LocalName) == (object)(this.id17_Multicast) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Read6 keeps its own unknown content, so extra nodes inside Multicast end
                        // up on the multicast object, not on this configuration.
                        o.Multicast = this.Read6_MulticastConfiguration(false, false);
                        paramsRead[9] = true;
                    }
                    else if ((!paramsRead[10] && ((object)(this.Reader.LocalName) == (object)(this.id18_SessionTimeout) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // SessionTimeout stays a string. It only passes through
                        // CollapseWhitespace; no duration parsing happens here.
                        o.SessionTimeout = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[10] = true;
                    }
                    else {
                        // Catches any other element in any namespace, and also a second copy of a
                        // known child. ReadXmlNode(false) loads the whole subtree as an XmlElement
                        // and appends it to the buffer. Example: two Name children give Name from
                        // the first and one Any entry holding the second.
                        a_1_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_1_0, ca_1_0, typeof(System.Xml.XmlElement))));
                        a_1_0[ca_1_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element children such as text or comments are not captured into Any;
                    // they go to UnknownNode.
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Resolution, http://www.onvif.org/ver10/schema:Quality, http://www.onvif.org/ver10/schema:RateControl, http://www.onvif.org/ver10/schema:MPEG4, http://www.onvif.org/ver10/schema:H264, http://www.onvif.org/ver10/schema:Multicast, http://www.onvif.org/ver10/schema:SessionTimeout");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations104, ref readerCount105);
            }
            // The final arrays are built after the loop so every captured element is included.
            // AnyAttr is rebuilt from the same attribute buffer as before.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            // The end tag is read only after the arrays are assigned; the object is complete once
            // this returns.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads multicast settings with the same pattern as Read74. Address, Port, TTL and
        /// AutoStart are each taken at most once. Every other attribute goes into AnyAttr, and
        /// every other child element, duplicates included, goes into Any. It has no named attribute
        /// of its own.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MulticastConfiguration Read6_MulticastConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            if (((xsiType == null) 
                        || (false 
                            || ((object)(xsiType.Name) == (object)(this.id19_MulticastConfiguration) 
                                && (object)(xsiType.Namespace) == (object)(this.id7_Item))))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MulticastConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.MulticastConfiguration();
            System.Xml.XmlElement[] a_1_0 = null;
            int ca_1_0 = 0;
            System.Xml.XmlAttribute[] a_3_0 = null;
            int ca_3_0 = 0;
            // Indices 0 to 3 belong to Address, Port, TTL and AutoStart, in that order.
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute a_3_0_0 = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(a_3_0_0);
                    a_3_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3_0, (ca_3_0), typeof(System.Xml.XmlAttribute))));
                    a_3_0[ca_3_0++] = a_3_0_0;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations106 = 0;
            int readerCount107 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id20_Address) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Read5 is called with both flags false. An xsi:nil attribute on Address
                        // is therefore passed to UnknownNode as an ordinary attribute instead of
                        // producing a null address.
                        o.Address = this.Read5_IPAddress(false, false);
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id21_Port) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.Port = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)(this.id22_TTL) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Port and TTL take any Int32 text. No range is enforced here, so the
                        // parsed number is stored as given.
                        o.TTL = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((!paramsRead[3] && ((object)(this.Reader.LocalName) == (object)(this.id23_AutoStart) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Same boolean parsing as ForcePersistence: true, false, 1 or 0, and
                        // anything else throws.
                        o.AutoStart = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else {
                        a_1_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_1_0, ca_1_0, typeof(System.Xml.XmlElement))));
                        a_1_0[ca_1_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Address, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:TTL, http://www.onvif.org/ver10/schema:AutoStart");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations106, ref readerCount107);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an address made of a Type enum plus optional IPv4 and IPv6 text. It keeps no
        /// unknown content: stray attributes and children, including a second Type, go to
        /// UnknownNode. Both address fields may be filled at once, and nothing here checks them
        /// against Type.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPAddress Read5_IPAddress(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            if (((xsiType == null) 
                        || (false 
                            || ((object)(xsiType.Name) == (object)(this.id24_IPAddress) 
                                && (object)(xsiType.Namespace) == (object)(this.id7_Item))))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IPAddress o;
            o = new Ion.Services.Web.OnVif.Common.IPAddress();
            // Flags 0 to 2 belong to Type, IPv4Address and IPv6Address.
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations108 = 0;
            int readerCount109 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id25_Type) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Type must be exactly IPv4 or IPv6, as mapped by Read4, or the read
                        // throws.
                        o.Type = this.Read4_IPType(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id26_IPv4Address) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // The address text is stored as a string after CollapseWhitespace, without
                        // being parsed or validated as an address.
                        o.IPv4Address = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)(this.id27_IPv6Address) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.IPv6Address = this.CollapseWhitespace(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                    }
                }
                else {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:IPv4Address, http://www.onvif.org/ver10/schema:IPv6Address");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations108, ref readerCount109);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps the exact, case-sensitive text to IPType. Anything else, for example lower-case
        /// ipv4, throws through CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IPType Read4_IPType(string s) {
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
        /// Reads H264 settings: GovLength as an integer and H264Profile through Read72, each at
        /// most once and in any order. Extra attributes and children go to UnknownNode rather than
        /// being kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.H264Configuration Read73_H264Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            if (((xsiType == null) 
                        || (false 
                            || ((object)(xsiType.Name) == (object)(this.id28_H264Configuration) 
                                && (object)(xsiType.Namespace) == (object)(this.id7_Item))))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.H264Configuration o;
            o = new Ion.Services.Web.OnVif.Common.H264Configuration();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations110 = 0;
            int readerCount111 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id29_GovLength) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // XmlConvert.ToInt32 tolerates surrounding whitespace. For example, text
                        // 30 with spaces around it still gives GovLength 30.
                        o.GovLength = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id30_H264Profile) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.H264Profile = this.Read72_H264Profile(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schema:H264Profile");
                    }
                }
                else {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schema:H264Profile");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations110, ref readerCount111);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Case-sensitive mapping of the four profile names. Main gives H264Profile.Main, while
        /// main or MAIN throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.H264Profile Read72_H264Profile(string s) {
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
        /// Same shape as Read73, sharing the GovLength name string, but the profile comes from
        /// Read70. Extra content goes to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Mpeg4Configuration Read71_Mpeg4Configuration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            if (((xsiType == null) 
                        || (false 
                            || ((object)(xsiType.Name) == (object)(this.id31_Mpeg4Configuration) 
                                && (object)(xsiType.Namespace) == (object)(this.id7_Item))))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Mpeg4Configuration o;
            o = new Ion.Services.Web.OnVif.Common.Mpeg4Configuration();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations112 = 0;
            int readerCount113 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // The GovLength string here is the same one Read73 uses, so that name matches
                    // inside both the MPEG4 and the H264 blocks.
                    if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id29_GovLength) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.GovLength = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id32_Mpeg4Profile) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // The profile text must be exactly SP or ASP; other values throw in
                        // Read70.
                        o.Mpeg4Profile = this.Read70_Mpeg4Profile(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schema:Mpeg4Profile");
                    }
                }
                else {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:GovLength, http://www.onvif.org/ver10/schema:Mpeg4Profile");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations112, ref readerCount113);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Accepts only SP and ASP; any other text throws CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Mpeg4Profile Read70_Mpeg4Profile(string s) {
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
        /// Reads three integer limits, each at most once and in any order. A missing child leaves
        /// that property at its default value, and a repeated one goes to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoRateControl Read69_VideoRateControl(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            if (((xsiType == null) 
                        || (false 
                            || ((object)(xsiType.Name) == (object)(this.id33_VideoRateControl) 
                                && (object)(xsiType.Namespace) == (object)(this.id7_Item))))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoRateControl o;
            o = new Ion.Services.Web.OnVif.Common.VideoRateControl();
            // Flags 0 to 2 belong to FrameRateLimit, EncodingInterval and BitrateLimit.
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations114 = 0;
            int readerCount115 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id34_FrameRateLimit) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.FrameRateLimit = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id35_EncodingInterval) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.EncodingInterval = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[2] && ((object)(this.Reader.LocalName) == (object)(this.id36_BitrateLimit) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        // Like the other limits, BitrateLimit must be valid Int32 text. Anything
                        // else throws from XmlConvert and ends the read.
                        o.BitrateLimit = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:FrameRateLimit, http://www.onvif.org/ver10/schema:EncodingInterval, http://www.onvif.org/ver10/schema:BitrateLimit");
                    }
                }
                else {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:FrameRateLimit, http://www.onvif.org/ver10/schema:EncodingInterval, http://www.onvif.org/ver10/schema:BitrateLimit");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations114, ref readerCount115);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads Width and Height as integers. Example: a Resolution holding Width 640 and Height
        /// 480 gives 640 by 480. A second Width element goes to UnknownNode, and the first value is
        /// kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoResolution Read68_VideoResolution(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            if (((xsiType == null) 
                        || (false 
                            || ((object)(xsiType.Name) == (object)(this.id37_VideoResolution) 
                                && (object)(xsiType.Namespace) == (object)(this.id7_Item))))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoResolution o;
            o = new Ion.Services.Web.OnVif.Common.VideoResolution();
            bool[] paramsRead = new bool[2];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations116 = 0;
            int readerCount117 = this.ReaderCount;
            while (this.Reader.NodeType != System.Xml.XmlNodeType.EndElement && this.Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (this.Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if ((!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id38_Width) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.Width = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] && ((object)(this.Reader.LocalName) == (object)(this.id39_Height) && (object)(this.Reader.NamespaceURI) == (object)(this.id7_Item)))) {
                        o.Height = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                    }
                }
                else {
                    this.UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations116, ref readerCount117);
            }
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps JPEG, MPEG4 and H264 by exact match, and throws for anything else. The chosen
        /// encoding is not checked against which of the MPEG4 or H264 blocks was supplied.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoEncoding Read67_VideoEncoding(string s) {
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
        /// Left empty. The Read methods in this class call each other directly instead of going
        /// through registered type callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name and namespace once to the reader's name table and keeps the returned
        /// instances, so the Read methods can compare by reference instead of by string content. It
        /// must run against the same Reader before reading. A field left unset would make its
        /// comparisons fail.
        /// </summary>
        protected override void InitIDs() {
            this.id24_IPAddress = this.Reader.NameTable.Add(@"IPAddress");
            this.id3_Item = this.Reader.NameTable.Add(@"");
            this.id4_Configuration = this.Reader.NameTable.Add(@"Configuration");
            this.id8_token = this.Reader.NameTable.Add(@"token");
            this.id1_SetVideoEncoderConfiguration = this.Reader.NameTable.Add(@"SetVideoEncoderConfiguration");
            this.id38_Width = this.Reader.NameTable.Add(@"Width");
            this.id33_VideoRateControl = this.Reader.NameTable.Add(@"VideoRateControl");
            this.id23_AutoStart = this.Reader.NameTable.Add(@"AutoStart");
            this.id15_MPEG4 = this.Reader.NameTable.Add(@"MPEG4");
            this.id14_RateControl = this.Reader.NameTable.Add(@"RateControl");
            this.id29_GovLength = this.Reader.NameTable.Add(@"GovLength");
            this.id19_MulticastConfiguration = this.Reader.NameTable.Add(@"MulticastConfiguration");
            // Namespace of the request wrapper and its direct children. It is kept apart from the
            // schema namespace set further down.
            this.id2_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id22_TTL = this.Reader.NameTable.Add(@"TTL");
            this.id28_H264Configuration = this.Reader.NameTable.Add(@"H264Configuration");
            this.id5_ForcePersistence = this.Reader.NameTable.Add(@"ForcePersistence");
            this.id27_IPv6Address = this.Reader.NameTable.Add(@"IPv6Address");
            this.id6_VideoEncoderConfiguration = this.Reader.NameTable.Add(@"VideoEncoderConfiguration");
            this.id9_Name = this.Reader.NameTable.Add(@"Name");
            this.id26_IPv4Address = this.Reader.NameTable.Add(@"IPv4Address");
            this.id35_EncodingInterval = this.Reader.NameTable.Add(@"EncodingInterval");
            this.id34_FrameRateLimit = this.Reader.NameTable.Add(@"FrameRateLimit");
            this.id31_Mpeg4Configuration = this.Reader.NameTable.Add(@"Mpeg4Configuration");
            this.id12_Resolution = this.Reader.NameTable.Add(@"Resolution");
            this.id36_BitrateLimit = this.Reader.NameTable.Add(@"BitrateLimit");
            this.id37_VideoResolution = this.Reader.NameTable.Add(@"VideoResolution");
            this.id18_SessionTimeout = this.Reader.NameTable.Add(@"SessionTimeout");
            this.id25_Type = this.Reader.NameTable.Add(@"Type");
            this.id32_Mpeg4Profile = this.Reader.NameTable.Add(@"Mpeg4Profile");
            // Namespace for everything inside Configuration. Each nested reader matches its
            // element names against this one value.
            this.id7_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id30_H264Profile = this.Reader.NameTable.Add(@"H264Profile");
            this.id21_Port = this.Reader.NameTable.Add(@"Port");
            this.id39_Height = this.Reader.NameTable.Add(@"Height");
            this.id16_H264 = this.Reader.NameTable.Add(@"H264");
            this.id10_UseCount = this.Reader.NameTable.Add(@"UseCount");
            this.id11_Encoding = this.Reader.NameTable.Add(@"Encoding");
            this.id20_Address = this.Reader.NameTable.Add(@"Address");
            this.id17_Multicast = this.Reader.NameTable.Add(@"Multicast");
            this.id13_Quality = this.Reader.NameTable.Add(@"Quality");
        }
    }
}
