/*
 * Turns an XML GetConfigurationsResponse into a GetConfigurationsResponse object that holds an
 * array of PTZConfiguration objects, reading one XmlReader in a single forward pass. Read75 checks
 * the root element and hands it to Read74, which calls Read73 once per configuration. Each Read
 * method builds one object and calls the method for each nested element in turn: speed vectors,
 * limit ranges, and direction and extension blocks. Names are matched by reference against strings
 * that InitIDs stores from the reader's NameTable, so InitIDs must run before any Read method.
 * Per-child flags stop a repeated child from being assigned twice, and unmatched content goes
 * either to UnknownNode or into Any/AnyAttr arrays.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetConfigurationsResponse {
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using System.Xml.Schema;


    /// <summary>
    /// Builds on XmlSerializationReader, which supplies Reader, Document and every helper called
    /// below (UnknownNode, EnsureArrayIndex, ShrinkArray, CheckReaderCount, CollapseWhitespace,
    /// ReadXmlNode). All id fields belong to one instance and are set by InitIDs against that
    /// instance's Reader.
    /// </summary>
    public class XmlSerializationReaderGetConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds a name or namespace string taken from the reader's NameTable. The
        /// Read methods compare Reader.LocalName and Reader.NamespaceURI with these fields by
        /// reference, not by value. That only matches because both strings come from the same
        /// NameTable. A field that InitIDs never filled stays null and never matches, so its
        /// element would be reported as unknown.
        /// </summary>
        private string id42_space;
        
        /// <summary>
        /// Name of the DefaultContinuousPanTiltVelocitySpace child, matched only in Read73.
        /// </summary>
        private string id14_Item;
        
        /// <summary>
        /// Namespace that Read73, Read58 and Read57 compare for the token, x, y and space
        /// attributes; Read74 also compares an xsi:type name against it.
        /// </summary>
        private string id3_Item;
        
        /// <summary>
        /// URI child name, shared by the Space1DDescription and Space2DDescription readers.
        /// </summary>
        private string id30_URI;
        
        private string id29_Space1DDescription;
        
        private string id6_token;
        
        /// <summary>
        /// Used twice: as the Reverse child name in Read70, and as the expected xsi:type name in
        /// Read68.
        /// </summary>
        private string id25_Reverse;
        
        private string id21_PTZConfigurationExtension;
        
        private string id4_PTZConfiguration;
        
        /// <summary>
        /// One Extension name serves three parents; the parent being read decides whether Read72,
        /// Read71 or Read69 handles it.
        /// </summary>
        private string id20_Extension;
        
        /// <summary>
        /// Name of the DefaultAbsoluteZoomPositionSpace child in Read73.
        /// </summary>
        private string id11_Item;
        
        private string id18_PanTiltLimits;
        
        private string id17_DefaultPTZTimeout;
        
        /// <summary>
        /// Attribute name x, shared by Read58 and Read57.
        /// </summary>
        private string id41_x;
        
        private string id44_y;
        
        private string id35_Space2DDescription;
        
        private string id40_Vector1D;
        
        private string id1_GetConfigurationsResponse;
        
        private string id7_Name;
        
        private string id43_Vector2D;
        
        /// <summary>
        /// Mode child name, read by both Read68 and Read66 but parsed into different enums.
        /// </summary>
        private string id27_Mode;
        
        /// <summary>
        /// Range child name; under ZoomLimits it becomes a Space1DDescription, under PanTiltLimits
        /// a Space2DDescription.
        /// </summary>
        private string id28_Range;
        
        private string id31_XRange;
        
        private string id19_ZoomLimits;
        
        /// <summary>
        /// Name of the DefaultContinuousZoomVelocitySpace child in Read73.
        /// </summary>
        private string id15_Item;
        
        private string id22_PTControlDirection;
        
        private string id26_PTControlDirectionExtension;
        
        private string id37_PTZSpeed;
        
        /// <summary>
        /// Holds the ptz wsdl namespace string. The root element and the PTZConfiguration elements
        /// directly under it must be in this namespace.
        /// </summary>
        private string id2_Item;
        
        private string id34_Max;
        
        private string id9_NodeToken;
        
        /// <summary>
        /// Holds the schema namespace string. Every child element inside a PTZConfiguration must be
        /// in this namespace, and each nested reader checks xsi:type namespaces against it.
        /// </summary>
        private string id5_Item;
        
        private string id16_DefaultPTZSpeed;
        
        private string id38_PanTilt;
        
        /// <summary>
        /// Name of the DefaultRelativeZoomTranslationSpace child in Read73.
        /// </summary>
        private string id13_Item;
        
        private string id32_FloatRange;
        
        private string id39_Zoom;
        
        private string id8_UseCount;
        
        /// <summary>
        /// Name of the DefaultAbsolutePantTiltPositionSpace child in Read73, spelled as the element
        /// name itself.
        /// </summary>
        private string id10_Item;
        
        private string id24_EFlip;
        
        private string id23_PTZConfigurationExtension2;
        
        private string id33_Min;
        
        /// <summary>
        /// Name of the DefaultRelativePanTiltTranslationSpace child in Read73.
        /// </summary>
        private string id12_Item;
        
        private string id36_YRange;
        
        /// <summary>
        /// Public entry point. It returns the response object, or null when no element is found
        /// where the root should be. MoveToContent first skips the XML declaration, whitespace,
        /// comments and processing instructions, so the check below sees the first real node.
        /// </summary>
        public object Read75_GetConfigurationsResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both name and namespace must match. A GetConfigurationsResponse element in any
                // other namespace does not count as the root.
                if (((object)(Reader.LocalName) == (object)(this.id1_GetConfigurationsResponse) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read74_GetConfigurationsResponse(false, false);
                }
                else {
                    // Any other root element throws here rather than returning null, so a caller
                    // gets an exception for a wrong document but null for one with no root
                    // element.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached when the first content node is not an element, for example at end of
                // input where NodeType is None. UnknownNode reports it to the serializer's
                // unknown-node handling, and o stays null.
                this.UnknownNode(null, @"http://www.onvif.org/ver20/ptz/wsdl:GetConfigurationsResponse");
            }
            return o;
        }

        /// <summary>
        /// Reads one GetConfigurationsResponse element into a new object whose PTZConfiguration
        /// array holds the child configurations in document order. Every call in the document
        /// passes false, false, so the nil and xsi:type checks at the top never run on these paths.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse Read74_GetConfigurationsResponse(bool isNullable, bool checkType) {
            // GetXsiType is read only when checkType is set; otherwise xsiType stays null and the
            // type test below is skipped.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            // ReadNull looks for xsi:nil on the current element; when it reports nil, the method
            // returns null before building anything.
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // An xsi:type naming any other type throws, so a derived or foreign type is never read
            // as this one.
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse o;
            o = new global::Ion.Services.Web.OnVif.Ptz.GetConfigurationsResponse();
            // Growable buffer for the configurations, null until the first one is found.
            // p_0_0_ibkt_0 counts the slots actually filled.
            global::Ion.Services.Web.OnVif.Common.PTZConfiguration[] p_0_0 = ((global::Ion.Services.Web.OnVif.Common.PTZConfiguration[])(null));
            int p_0_0_ibkt_0 = 0;
            // The response defines no attributes of its own. Every attribute except an xmlns
            // declaration is reported through UnknownNode and then dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Moves back from the last attribute to the element itself, so IsEmptyElement and
            // ReadStartElement act on the element and not on an attribute.
            Reader.MoveToElement();
            // For <GetConfigurationsResponse/>, Skip moves past the element. The buffer is still
            // null, and ShrinkArray with isNullable true then yields a null PTZConfiguration
            // array, not an empty one.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@PTZConfiguration = ((Ion.Services.Web.OnVif.Common.PTZConfiguration[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(global::Ion.Services.Web.OnVif.Common.PTZConfiguration), true)));
                return o;
            }
            // Enters the element's content; MoveToContent then skips whitespace and comments to
            // the first child.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // Loop counters handed to CheckReaderCount, so the base class can see whether each
            // pass moved the reader forward.
            int whileIterations0_ibkt_0 = 0;
            int readerCount0_ibkt_0 = base.ReaderCount;
            // Stops at the parent's end tag, or at end of input if the document is cut short.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only PTZConfiguration elements in the ptz wsdl namespace are collected. The
                    // same local name in the schema namespace falls to UnknownNode.
                    if (((object)(Reader.LocalName) == (object)(this.id4_PTZConfiguration) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex returns the same buffer while the index fits, and a
                        // larger copy once it does not, so the result must be assigned back each
                        // time.
                        p_0_0 = ((Ion.Services.Web.OnVif.Common.PTZConfiguration[])(EnsureArrayIndex(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(global::Ion.Services.Web.OnVif.Common.PTZConfiguration))));
                        // The post-increment both fills the slot and advances the count. With
                        // three PTZConfiguration children, slots 0, 1 and 2 are filled and the
                        // count ends at 3.
                        p_0_0[p_0_0_ibkt_0++] = this.Read73_PTZConfiguration(false, false);
                    }
                    else {
                        // Any other element is reported with the expected name as a hint and moved
                        // past, so its content is lost rather than stored.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/ptz/wsdl:PTZConfiguration");
                    }
                }
                else {
                    // Text or CDATA lying directly inside the response is reported the same way.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/ptz/wsdl:PTZConfiguration");
                }
                Reader.MoveToContent();
                // Lets the base class check from time to time that the reader has advanced. A loop
                // that stops consuming input then fails with an exception instead of spinning
                // forever.
                CheckReaderCount(ref whileIterations0_ibkt_0, ref readerCount0_ibkt_0);
            }
            // ShrinkArray trims the buffer to exactly the count. Three configurations give an
            // array of length 3; none gives null.
            o.@PTZConfiguration = ((Ion.Services.Web.OnVif.Common.PTZConfiguration[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(global::Ion.Services.Web.OnVif.Common.PTZConfiguration), true)));
            // Consumes </GetConfigurationsResponse>, so Read75 returns with the reader past the
            // element.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one PTZConfiguration. The token attribute goes to a field and every other
        /// non-xmlns attribute goes into AnyAttr. The named children may come in any order, and
        /// each is dispatched either to a parse into a field or to a nested Read method. Elements
        /// it does not expect are reported and skipped, not kept.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.PTZConfiguration Read73_PTZConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id4_PTZConfiguration) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.PTZConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Common.PTZConfiguration();
            // Buffer and count for the extra attributes that end up in AnyAttr.
            System.Xml.XmlAttribute[] p_0_0 = ((System.Xml.XmlAttribute[])(null));
            int p_0_0_ibkt_0 = 0;
            // One flag per member. Index 2 covers the token attribute; indexes 0, 1 and 3 to 14
            // cover the children. Once a flag is set, a repeat of that child fails its test and
            // falls to UnknownNode, so the first value wins. For two Name elements, the first is
            // stored and the second is reported and skipped.
            bool[] p_1_0 = new bool[16];
            while (Reader.MoveToNextAttribute()) {
                if ((!p_1_0[2] && (object)(Reader.LocalName) == (object)(this.id6_token) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    // The token value is stored exactly as written, without the whitespace
                    // collapsing applied to the Space fields.
                    o.@token = Reader.Value;
                    p_1_0[2] = true;
                }
                else {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        // Document.ReadNode copies the current attribute into an XmlAttribute
                        // owned by the base class's Document. That attribute goes through
                        // ParseWsdlArrayType before being appended to the buffer.
                        System.Xml.XmlAttribute p_2_0 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        ParseWsdlArrayType(p_2_0);
                        p_0_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlAttribute))));
                        p_0_0[p_0_0_ibkt_0++] = p_2_0;
                    }
                }
            }
            // AnyAttr is set as soon as the attributes are done, so the empty-element return below
            // already carries them. With no extra attributes it is null.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // An empty <PTZConfiguration token="..."/> returns here, with every child member left
            // as the new object has it.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // Despite its name, this variable is the iteration counter for CheckReaderCount, not
            // an array count.
            int p_1_0_ibkt_0 = 0;
            int readerCount1_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // ReadElementString returns the element's text as written and consumes the end
                    // tag. It throws if the element contains child elements.
                    if ((!p_1_0[0] && (object)(Reader.LocalName) == (object)(this.id7_Name) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        o.@Name = Reader.ReadElementString();
                        p_1_0[0] = true;
                    }
                    else {
                        if ((!p_1_0[1] && (object)(Reader.LocalName) == (object)(this.id8_UseCount) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                            // XmlConvert.ToInt32 accepts only an xs:int lexical form. For example,
                            // "4" gives 4, while "4.0" or an empty value throws a FormatException
                            // and an out-of-range number an OverflowException. Either exception
                            // aborts the whole read.
                            o.@UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            p_1_0[1] = true;
                        }
                        else {
                            if ((!p_1_0[3] && (object)(Reader.LocalName) == (object)(this.id9_NodeToken) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                o.@NodeToken = Reader.ReadElementString();
                                p_1_0[3] = true;
                            }
                            else {
                                if ((!p_1_0[4] && (object)(Reader.LocalName) == (object)(this.id10_Item) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                    // CollapseWhitespace trims the ends and folds each run of
                                    // whitespace into one space, so "  a   b " becomes "a b". All
                                    // six Default...Space fields get this treatment; Name and
                                    // NodeToken do not.
                                    o.@DefaultAbsolutePantTiltPositionSpace = CollapseWhitespace(Reader.ReadElementString());
                                    p_1_0[4] = true;
                                }
                                else {
                                    if ((!p_1_0[5] && (object)(Reader.LocalName) == (object)(this.id11_Item) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                        o.@DefaultAbsoluteZoomPositionSpace = CollapseWhitespace(Reader.ReadElementString());
                                        p_1_0[5] = true;
                                    }
                                    else {
                                        if ((!p_1_0[6] && (object)(Reader.LocalName) == (object)(this.id12_Item) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                            o.@DefaultRelativePanTiltTranslationSpace = CollapseWhitespace(Reader.ReadElementString());
                                            p_1_0[6] = true;
                                        }
                                        else {
                                            if ((!p_1_0[7] && (object)(Reader.LocalName) == (object)(this.id13_Item) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                                o.@DefaultRelativeZoomTranslationSpace = CollapseWhitespace(Reader.ReadElementString());
                                                p_1_0[7] = true;
                                            }
                                            else {
                                                if ((!p_1_0[8] && (object)(Reader.LocalName) == (object)(this.id14_Item) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                                    o.@DefaultContinuousPanTiltVelocitySpace = CollapseWhitespace(Reader.ReadElementString());
                                                    p_1_0[8] = true;
                                                }
                                                else {
                                                    if ((!p_1_0[9] && (object)(Reader.LocalName) == (object)(this.id15_Item) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                                        o.@DefaultContinuousZoomVelocitySpace = CollapseWhitespace(Reader.ReadElementString());
                                                        p_1_0[9] = true;
                                                    }
                                                    else {
                                                        if ((!p_1_0[10] && (object)(Reader.LocalName) == (object)(this.id16_DefaultPTZSpeed) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                                            // Read59 consumes the whole DefaultPTZSpeed element,
                                                            // including its end tag, so the loop's MoveToContent
                                                            // resumes at the next sibling.
                                                            o.@DefaultPTZSpeed = this.Read59_PTZSpeed(false, false);
                                                            p_1_0[10] = true;
                                                        }
                                                        else {
                                                            if ((!p_1_0[11] && (object)(Reader.LocalName) == (object)(this.id17_DefaultPTZTimeout) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                                                // The timeout is kept as a collapsed string; no
                                                                // duration parsing happens here.
                                                                o.@DefaultPTZTimeout = CollapseWhitespace(Reader.ReadElementString());
                                                                p_1_0[11] = true;
                                                            }
                                                            else {
                                                                if ((!p_1_0[12] && (object)(Reader.LocalName) == (object)(this.id18_PanTiltLimits) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                                                    // Read62 reads the limits; its Range child becomes a
                                                                    // two-axis Space2DDescription.
                                                                    o.@PanTiltLimits = this.Read62_PanTiltLimits(false, false);
                                                                    p_1_0[12] = true;
                                                                }
                                                                else {
                                                                    if ((!p_1_0[13] && (object)(Reader.LocalName) == (object)(this.id19_ZoomLimits) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                                                        // Read64 reads the limits; its Range child becomes a
                                                                        // one-axis Space1DDescription.
                                                                        o.@ZoomLimits = this.Read64_ZoomLimits(false, false);
                                                                        p_1_0[13] = true;
                                                                    }
                                                                    else {
                                                                        if ((!p_1_0[14] && (object)(Reader.LocalName) == (object)(this.id20_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                                                            // This Extension maps to PTZConfigurationExtension
                                                                            // via Read72, which can itself contain a further
                                                                            // Extension of a different type.
                                                                            o.@Extension = this.Read72_PTZConfigurationExtension(false, false);
                                                                            p_1_0[14] = true;
                                                                        }
                                                                        else {
                                                                            // An unexpected element, including a second copy of
                                                                            // a child already read, is reported with the full
                                                                            // expected list and skipped. Unlike extra
                                                                            // attributes, it is not kept anywhere.
                                                                            this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:NodeToken, http://www.onvif.org/ver10/schema:DefaultAbsolutePantTiltPositionSpace, http://www.onvif.org/ver10/schema:DefaultAbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:DefaultRelativePanTiltTranslationSpace, http://www.onvif.org/ver10/schema:DefaultRelativeZoomTranslationSpace, http://www.onvif.org/ver10/schema:DefaultContinuousPanTiltVelocitySpace, http://www.onvif.org/ver10/schema:DefaultContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:DefaultPTZSpeed, http://www.onvif.org/ver10/schema:DefaultPTZTimeout, http://www.onvif.org/ver10/schema:PanTiltLimits, http://www.onvif.org/ver10/schema:ZoomLimits, http://www.onvif.org/ver10/schema:Extension");
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Text or CDATA mixed among the children is reported with the same expected
                    // list.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:NodeToken, http://www.onvif.org/ver10/schema:DefaultAbsolutePantTiltPositionSpace, http://www.onvif.org/ver10/schema:DefaultAbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:DefaultRelativePanTiltTranslationSpace, http://www.onvif.org/ver10/schema:DefaultRelativeZoomTranslationSpace, http://www.onvif.org/ver10/schema:DefaultContinuousPanTiltVelocitySpace, http://www.onvif.org/ver10/schema:DefaultContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:DefaultPTZSpeed, http://www.onvif.org/ver10/schema:DefaultPTZTimeout, http://www.onvif.org/ver10/schema:PanTiltLimits, http://www.onvif.org/ver10/schema:ZoomLimits, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref p_1_0_ibkt_0, ref readerCount1_ibkt_0);
            }
            // Assigns AnyAttr again from the same buffer. Attributes are only read at the start,
            // so the value is the same as before.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
            // Consumes </PTZConfiguration>, leaving Read74's loop at the next sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a PTZConfigurationExtension. Attributes are reported and dropped.
        /// PTControlDirection and Extension are each parsed once. Every other child element,
        /// including a repeat of either of those, is kept whole as an XmlElement in Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension Read72_PTZConfigurationExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id21_PTZConfigurationExtension) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension o;
            o = new global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension();
            // Buffer and count for the elements that end up in Any.
            System.Xml.XmlElement[] p_0_0 = ((System.Xml.XmlElement[])(null));
            int p_0_0_ibkt_0 = 0;
            bool[] p_1_0 = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // An empty element leaves Any null, since the buffer was never allocated.
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1_ibkt_0 = 0;
            int readerCount1_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!p_1_0[1] && (object)(Reader.LocalName) == (object)(this.id22_PTControlDirection) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        // Read70 parses the direction settings; only the first PTControlDirection
                        // gets here.
                        o.@PTControlDirection = this.Read70_PTControlDirection(false, false);
                        p_1_0[1] = true;
                    }
                    else {
                        if ((!p_1_0[2] && (object)(Reader.LocalName) == (object)(this.id20_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                            // Under this parent, Extension is read as a PTZConfigurationExtension2
                            // by Read71.
                            o.@Extension = this.Read71_PTZConfigurationExtension2(false, false);
                            p_1_0[2] = true;
                        }
                        else {
                            // ReadXmlNode(false) reads the whole current element, subtree
                            // included, into an XmlElement and advances past it. For children
                            // PTControlDirection, PTControlDirection, Foo, the first is parsed and
                            // Any ends with two elements.
                            p_0_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement))));
                            p_0_0[p_0_0_ibkt_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    // Only non-element content, such as stray text, is reported here; unknown
                    // elements were kept above.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:PTControlDirection, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1_ibkt_0, ref readerCount1_ibkt_0);
            }
            // Trims Any to the number of stored elements, or null when there were none.
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a PTZConfigurationExtension2, which has no named members: every child element is
        /// kept in Any in document order. Attributes other than xmlns declarations are reported and
        /// dropped.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 Read71_PTZConfigurationExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id23_PTZConfigurationExtension2) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2 o;
            o = new global::Ion.Services.Web.OnVif.Common.PTZConfigurationExtension2();
            System.Xml.XmlElement[] p_0_0 = ((System.Xml.XmlElement[])(null));
            int p_0_0_ibkt_0 = 0;
            bool[] p_1_0 = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2_ibkt_0 = 0;
            int readerCount2_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child element, whatever its name or namespace, is stored whole.
                    p_0_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement))));
                    p_0_0[p_0_0_ibkt_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Text inside the element is reported with an empty expected list, since no
                    // named children exist.
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2_ibkt_0, ref readerCount2_ibkt_0);
            }
            // Three child elements give an Any of length 3; none gives null.
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a PTControlDirection. Every non-xmlns attribute goes into AnyAttr. EFlip, Reverse
        /// and Extension are each parsed once, and any other child element is reported and skipped.
        /// Unlike Read72, it does not keep unknown elements.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.PTControlDirection Read70_PTControlDirection(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id22_PTControlDirection) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.PTControlDirection o;
            o = new global::Ion.Services.Web.OnVif.Common.PTControlDirection();
            System.Xml.XmlAttribute[] p_0_0 = ((System.Xml.XmlAttribute[])(null));
            int p_0_0_ibkt_0 = 0;
            bool[] p_1_0 = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Extra attributes are copied into Document nodes and passed through
                    // ParseWsdlArrayType, the same way Read73 handles them.
                    System.Xml.XmlAttribute p_2_0 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(p_2_0);
                    p_0_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlAttribute))));
                    p_0_0[p_0_0_ibkt_0++] = p_2_0;
                }
            }
            // Set before the empty check, so <PTControlDirection a="1"/> still returns its
            // attribute.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3_ibkt_0 = 0;
            int readerCount3_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!p_1_0[0] && (object)(Reader.LocalName) == (object)(this.id24_EFlip) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        // Read66 reads the electronic flip block, including its Mode value.
                        o.@EFlip = this.Read66_EFlip(false, false);
                        p_1_0[0] = true;
                    }
                    else {
                        if ((!p_1_0[1] && (object)(Reader.LocalName) == (object)(this.id25_Reverse) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                            // Read68 reads the reverse block, including its Mode value.
                            o.@Reverse = this.Read68_Reverse(false, false);
                            p_1_0[1] = true;
                        }
                        else {
                            if ((!p_1_0[2] && (object)(Reader.LocalName) == (object)(this.id20_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                // Under this parent, Extension is read by Read69 as a
                                // PTControlDirectionExtension.
                                o.@Extension = this.Read69_PTControlDirectionExtension(false, false);
                                p_1_0[2] = true;
                            }
                            else {
                                // A second EFlip, Reverse or Extension falls here and is dropped
                                // after being reported.
                                this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:EFlip, http://www.onvif.org/ver10/schema:Reverse, http://www.onvif.org/ver10/schema:Extension");
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:EFlip, http://www.onvif.org/ver10/schema:Reverse, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3_ibkt_0, ref readerCount3_ibkt_0);
            }
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a PTControlDirectionExtension, which has no named members. Attributes go into
        /// AnyAttr and child elements into Any, both in document order.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.PTControlDirectionExtension Read69_PTControlDirectionExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id26_PTControlDirectionExtension) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.PTControlDirectionExtension o;
            o = new global::Ion.Services.Web.OnVif.Common.PTControlDirectionExtension();
            System.Xml.XmlElement[] p_0_0 = ((System.Xml.XmlElement[])(null));
            int p_0_0_ibkt_0 = 0;
            // A second buffer and count, for attributes, kept apart from the element buffer above.
            System.Xml.XmlAttribute[] p_1_0 = ((System.Xml.XmlAttribute[])(null));
            int p_1_0_ibkt_0 = 0;
            bool[] p_2_0 = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute p_4_0 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(p_4_0);
                    p_1_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute))));
                    p_1_0[p_1_0_ibkt_0++] = p_4_0;
                }
            }
            // No children have been read yet, so Any is null at this point; AnyAttr carries
            // whatever attributes were found.
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For an empty element, both arrays are set again from unchanged buffers: Any stays
            // null and AnyAttr keeps the attributes.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4_ibkt_0 = 0;
            int readerCount4_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    p_0_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement))));
                    // Every child element is stored whole via ReadXmlNode.
                    p_0_0[p_0_0_ibkt_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Text is reported with an empty expected list.
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4_ibkt_0, ref readerCount4_ibkt_0);
            }
            // Final arrays are trimmed to their counts; the attribute buffer has not changed since
            // the start.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Reverse element. The first Mode child is parsed into an enum, every other child
        /// element is kept in Any, and every non-xmlns attribute is kept in AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Reverse Read68_Reverse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id25_Reverse) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.Reverse o;
            o = new global::Ion.Services.Web.OnVif.Common.Reverse();
            System.Xml.XmlElement[] p_0_0 = ((System.Xml.XmlElement[])(null));
            int p_0_0_ibkt_0 = 0;
            System.Xml.XmlAttribute[] p_1_0 = ((System.Xml.XmlAttribute[])(null));
            int p_1_0_ibkt_0 = 0;
            // Only index 0 is ever set, for Mode.
            bool[] p_2_0 = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute p_4_1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(p_4_1);
                    p_1_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute))));
                    p_1_0[p_1_0_ibkt_0++] = p_4_1;
                }
            }
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5_ibkt_0 = 0;
            int readerCount5_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!p_2_0[0] && (object)(Reader.LocalName) == (object)(this.id27_Mode) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        // ReadElementString returns the text untrimmed, and Read67 matches it
                        // exactly. So " ON " with spaces throws, while "ON" succeeds.
                        o.@Mode = this.Read67_ReverseMode(Reader.ReadElementString());
                        p_2_0[0] = true;
                    }
                    else {
                        // A second Mode also lands here and is kept as a raw XmlElement rather
                        // than rejected.
                        p_0_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement))));
                        p_0_0[p_0_0_ibkt_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Text inside Reverse is reported with Mode as the expected name.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Mode");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5_ibkt_0, ref readerCount5_ibkt_0);
            }
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps the Mode text onto ReverseMode with an exact, case-sensitive match: "AUTO" gives
        /// AUTO. "auto" or an empty value throws through CreateUnknownConstantException, which
        /// aborts the whole deserialization.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ReverseMode Read67_ReverseMode(string s) {
            switch (s) {
                case "OFF":
                    return global::Ion.Services.Web.OnVif.Common.ReverseMode.OFF;
                case "ON":
                    return global::Ion.Services.Web.OnVif.Common.ReverseMode.ON;
                case "AUTO":
                    return global::Ion.Services.Web.OnVif.Common.ReverseMode.AUTO;
                case "Extended":
                    return global::Ion.Services.Web.OnVif.Common.ReverseMode.Extended;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.ReverseMode));
            }
        }

        /// <summary>
        /// Reads an EFlip element the same way Read68 reads Reverse, except that its Mode text is
        /// converted by Read65.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.EFlip Read66_EFlip(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id24_EFlip) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.EFlip o;
            o = new global::Ion.Services.Web.OnVif.Common.EFlip();
            System.Xml.XmlElement[] p_0_0 = ((System.Xml.XmlElement[])(null));
            int p_0_0_ibkt_0 = 0;
            System.Xml.XmlAttribute[] p_1_0 = ((System.Xml.XmlAttribute[])(null));
            int p_1_0_ibkt_0 = 0;
            bool[] p_2_0 = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute p_4_2 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(p_4_2);
                    p_1_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute))));
                    p_1_0[p_1_0_ibkt_0++] = p_4_2;
                }
            }
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6_ibkt_0 = 0;
            int readerCount6_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!p_2_0[0] && (object)(Reader.LocalName) == (object)(this.id27_Mode) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        // Mode text goes to Read65 untrimmed, so it must be exactly one of the
                        // three accepted spellings.
                        o.@Mode = this.Read65_EFlipMode(Reader.ReadElementString());
                        p_2_0[0] = true;
                    }
                    else {
                        // Unmatched or repeated child elements are kept whole in Any.
                        p_0_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement))));
                        p_0_0[p_0_0_ibkt_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Mode");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6_ibkt_0, ref readerCount6_ibkt_0);
            }
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(p_1_0)), p_1_0_ibkt_0, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(p_0_0)), p_0_0_ibkt_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Accepts only OFF, ON and Extended, case-sensitive. "AUTO" is valid for Read67 but throws
        /// here.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.EFlipMode Read65_EFlipMode(string s) {
            switch (s) {
                case "OFF":
                    return global::Ion.Services.Web.OnVif.Common.EFlipMode.OFF;
                case "ON":
                    return global::Ion.Services.Web.OnVif.Common.EFlipMode.ON;
                case "Extended":
                    return global::Ion.Services.Web.OnVif.Common.EFlipMode.Extended;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.EFlipMode));
            }
        }

        /// <summary>
        /// Reads a ZoomLimits element, whose only member is Range, read as a Space1DDescription.
        /// Attributes and unexpected children are reported and skipped. An empty element or a
        /// missing Range leaves Range as the new object has it.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ZoomLimits Read64_ZoomLimits(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id19_ZoomLimits) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ZoomLimits o;
            o = new global::Ion.Services.Web.OnVif.Common.ZoomLimits();
            // A single flag, so only the first Range is read and a second one is reported.
            bool[] p_0_0 = new bool[1];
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
            int whileIterations7_ibkt_0 = 0;
            int readerCount7_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!p_0_0[0] && (object)(Reader.LocalName) == (object)(this.id28_Range) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        // Read63 consumes the Range element through its end tag.
                        o.@Range = this.Read63_Space1DDescription(false, false);
                        p_0_0[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Range");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Range");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7_ibkt_0, ref readerCount7_ibkt_0);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Space1DDescription: a whitespace-collapsed URI and one XRange. The two may come
        /// in either order, since each pass tests all names.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Space1DDescription Read63_Space1DDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id29_Space1DDescription) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.Space1DDescription o;
            o = new global::Ion.Services.Web.OnVif.Common.Space1DDescription();
            bool[] p_0_0 = new bool[2];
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
            int whileIterations8_ibkt_0 = 0;
            int readerCount8_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!p_0_0[0] && (object)(Reader.LocalName) == (object)(this.id30_URI) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        // URI is collapsed like the Space fields, so surrounding whitespace is
                        // dropped.
                        o.@URI = CollapseWhitespace(Reader.ReadElementString());
                        p_0_0[0] = true;
                    }
                    else {
                        if ((!p_0_0[1] && (object)(Reader.LocalName) == (object)(this.id31_XRange) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                            // Read60 parses the Min/Max pair for the one axis.
                            o.@XRange = this.Read60_FloatRange(false, false);
                            p_0_0[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8_ibkt_0, ref readerCount8_ibkt_0);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a FloatRange with Min and Max children, each parsed by XmlConvert.ToSingle.
        /// Parsing uses XML number rules, not the current culture: "0.5" gives 0.5, "1e2" gives
        /// 100, "INF" gives positive infinity, and "0,5" throws a FormatException. The two values
        /// are not compared, so Min greater than Max passes through as read.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.FloatRange Read60_FloatRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id32_FloatRange) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.FloatRange o;
            o = new global::Ion.Services.Web.OnVif.Common.FloatRange();
            bool[] p_0_0 = new bool[2];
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
            int whileIterations9_ibkt_0 = 0;
            int readerCount9_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!p_0_0[0] && (object)(Reader.LocalName) == (object)(this.id33_Min) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        // A missing Min leaves the field as the new object has it; a malformed one
                        // aborts the read.
                        o.@Min = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        p_0_0[0] = true;
                    }
                    else {
                        if ((!p_0_0[1] && (object)(Reader.LocalName) == (object)(this.id34_Max) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                            // Max is parsed the same way as Min and is independent of it.
                            o.@Max = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                            p_0_0[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9_ibkt_0, ref readerCount9_ibkt_0);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a PanTiltLimits element in the same pattern as Read64, except that its Range is
        /// read as a two-axis Space2DDescription.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.PanTiltLimits Read62_PanTiltLimits(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id18_PanTiltLimits) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.PanTiltLimits o;
            o = new global::Ion.Services.Web.OnVif.Common.PanTiltLimits();
            bool[] p_0_0 = new bool[1];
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
            int whileIterations10_ibkt_0 = 0;
            int readerCount10_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!p_0_0[0] && (object)(Reader.LocalName) == (object)(this.id28_Range) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        // Read61 consumes the Range element, including XRange and YRange.
                        o.@Range = this.Read61_Space2DDescription(false, false);
                        p_0_0[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Range");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Range");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10_ibkt_0, ref readerCount10_ibkt_0);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Space2DDescription: a collapsed URI plus separate XRange and YRange values. The
        /// same FloatRange reader serves both axes. Children may appear in any order, and each is
        /// taken only the first time.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Space2DDescription Read61_Space2DDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id35_Space2DDescription) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.Space2DDescription o;
            o = new global::Ion.Services.Web.OnVif.Common.Space2DDescription();
            bool[] p_0_0 = new bool[3];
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
            int whileIterations11_ibkt_0 = 0;
            int readerCount11_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!p_0_0[0] && (object)(Reader.LocalName) == (object)(this.id30_URI) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        o.@URI = CollapseWhitespace(Reader.ReadElementString());
                        p_0_0[0] = true;
                    }
                    else {
                        if ((!p_0_0[1] && (object)(Reader.LocalName) == (object)(this.id31_XRange) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                            // The X axis range goes through Read60.
                            o.@XRange = this.Read60_FloatRange(false, false);
                            p_0_0[1] = true;
                        }
                        else {
                            if ((!p_0_0[2] && (object)(Reader.LocalName) == (object)(this.id36_YRange) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                                // YRange is parsed by the same Read60 as XRange, but into its own
                                // object.
                                o.@YRange = this.Read60_FloatRange(false, false);
                                p_0_0[2] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http://www.onvif.org/ver10/schema:YRange");
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http://www.onvif.org/ver10/schema:YRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations11_ibkt_0, ref readerCount11_ibkt_0);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a PTZSpeed, with PanTilt as a Vector2D and Zoom as a Vector1D. Either may be
        /// absent, in which case it stays as the new object has it; unexpected children are
        /// reported.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.PTZSpeed Read59_PTZSpeed(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id37_PTZSpeed) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.PTZSpeed o;
            o = new global::Ion.Services.Web.OnVif.Common.PTZSpeed();
            bool[] p_0_0 = new bool[2];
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
            int whileIterations12_ibkt_0 = 0;
            int readerCount12_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!p_0_0[0] && (object)(Reader.LocalName) == (object)(this.id38_PanTilt) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                        // Read57 takes the pan/tilt values from the element's attributes.
                        o.@PanTilt = this.Read57_Vector2D(false, false);
                        p_0_0[0] = true;
                    }
                    else {
                        if ((!p_0_0[1] && (object)(Reader.LocalName) == (object)(this.id39_Zoom) && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))) {
                            // Read58 takes the zoom value from the element's attributes.
                            o.@Zoom = this.Read58_Vector1D(false, false);
                            p_0_0[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:PanTilt, http://www.onvif.org/ver10/schema:Zoom");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12_ibkt_0, ref readerCount12_ibkt_0);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Vector1D, whose data lives only in the attributes x and space. Any element
        /// content is reported and skipped, never stored.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Vector1D Read58_Vector1D(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id40_Vector1D) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.Vector1D o;
            o = new global::Ion.Services.Web.OnVif.Common.Vector1D();
            bool[] p_0_0 = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // A flag per attribute means only the first x and first space are taken.
                if ((!p_0_0[0] && (object)(Reader.LocalName) == (object)(this.id41_x) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    // XmlConvert.ToSingle parses the attribute: x="0.25" gives 0.25. A malformed
                    // value throws and aborts the read.
                    o.@x = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    p_0_0[0] = true;
                }
                else {
                    if ((!p_0_0[1] && (object)(Reader.LocalName) == (object)(this.id42_space) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                        // space is whitespace-collapsed like the other Space strings.
                        o.@space = CollapseWhitespace(Reader.Value);
                        p_0_0[1] = true;
                    }
                    else {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            // Any other attribute is reported with x and space as the expected
                            // names.
                            UnknownNode(((object)(o)), @":x, :space");
                        }
                    }
                }
            }
            Reader.MoveToElement();
            // The usual form, such as <Zoom x="0.5" space="..."/>, returns here right after the
            // attributes.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations13_ibkt_0 = 0;
            int readerCount13_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Both branches report the node, so nothing inside a Vector1D is kept. The loop
                // only serves to move past such content to the end tag.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations13_ibkt_0, ref readerCount13_ibkt_0);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Vector2D from the attributes x, y and space. For &lt;PanTilt x="0.5" y="-0.2"
        /// space="s"/&gt;, this gives x 0.5, y -0.2 and space "s". Content inside the element is
        /// reported and skipped.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.Vector2D Read57_Vector2D(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id43_Vector2D) || (object)(xsiType.Namespace) != (object)(this.id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.Vector2D o;
            o = new global::Ion.Services.Web.OnVif.Common.Vector2D();
            bool[] p_0_0 = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                // x and y are parsed separately, so one can be present while the other keeps the
                // value the new object has.
                if ((!p_0_0[0] && (object)(Reader.LocalName) == (object)(this.id41_x) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.@x = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    p_0_0[0] = true;
                }
                else {
                    if ((!p_0_0[1] && (object)(Reader.LocalName) == (object)(this.id44_y) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                        o.@y = System.Xml.XmlConvert.ToSingle(Reader.Value);
                        p_0_0[1] = true;
                    }
                    else {
                        if ((!p_0_0[2] && (object)(Reader.LocalName) == (object)(this.id42_space) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                            o.@space = CollapseWhitespace(Reader.Value);
                            p_0_0[2] = true;
                        }
                        else {
                            if (!IsXmlnsAttribute(Reader.Name)) {
                                // Unexpected attributes are reported with x, y and space as the
                                // expected names.
                                UnknownNode(((object)(o)), @":x, :y, :space");
                            }
                        }
                    }
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations14_ibkt_0 = 0;
            int readerCount14_ibkt_0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Child elements and text are both reported, so only the attributes shape the
                    // result.
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations14_ibkt_0, ref readerCount14_ibkt_0);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Registers nothing; every type here is read through direct method calls.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// NameTable.Add returns the table's single instance of each string, the same instance the
        /// reader gives back as LocalName or NamespaceURI for a matching name. That is why the
        /// reference comparisons in every Read method work. The base class calls this during
        /// initialisation, before Read75 runs. A new element to be matched needs both a field and
        /// an Add here; otherwise it is always reported as unknown.
        /// </summary>
        protected override void InitIDs() {
            this.id42_space = Reader.NameTable.Add("space");
            this.id14_Item = Reader.NameTable.Add("DefaultContinuousPanTiltVelocitySpace");
            this.id3_Item = Reader.NameTable.Add("");
            this.id30_URI = Reader.NameTable.Add("URI");
            this.id29_Space1DDescription = Reader.NameTable.Add("Space1DDescription");
            this.id6_token = Reader.NameTable.Add("token");
            this.id25_Reverse = Reader.NameTable.Add("Reverse");
            this.id21_PTZConfigurationExtension = Reader.NameTable.Add("PTZConfigurationExtension");
            this.id4_PTZConfiguration = Reader.NameTable.Add("PTZConfiguration");
            this.id20_Extension = Reader.NameTable.Add("Extension");
            this.id11_Item = Reader.NameTable.Add("DefaultAbsoluteZoomPositionSpace");
            this.id18_PanTiltLimits = Reader.NameTable.Add("PanTiltLimits");
            this.id17_DefaultPTZTimeout = Reader.NameTable.Add("DefaultPTZTimeout");
            this.id41_x = Reader.NameTable.Add("x");
            this.id44_y = Reader.NameTable.Add("y");
            this.id35_Space2DDescription = Reader.NameTable.Add("Space2DDescription");
            this.id40_Vector1D = Reader.NameTable.Add("Vector1D");
            this.id1_GetConfigurationsResponse = Reader.NameTable.Add("GetConfigurationsResponse");
            this.id7_Name = Reader.NameTable.Add("Name");
            this.id43_Vector2D = Reader.NameTable.Add("Vector2D");
            this.id27_Mode = Reader.NameTable.Add("Mode");
            this.id28_Range = Reader.NameTable.Add("Range");
            this.id31_XRange = Reader.NameTable.Add("XRange");
            this.id19_ZoomLimits = Reader.NameTable.Add("ZoomLimits");
            this.id15_Item = Reader.NameTable.Add("DefaultContinuousZoomVelocitySpace");
            this.id22_PTControlDirection = Reader.NameTable.Add("PTControlDirection");
            this.id26_PTControlDirectionExtension = Reader.NameTable.Add("PTControlDirectionExtension");
            this.id37_PTZSpeed = Reader.NameTable.Add("PTZSpeed");
            // Namespace of the root element and of its PTZConfiguration children.
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/ptz/wsdl");
            this.id34_Max = Reader.NameTable.Add("Max");
            this.id9_NodeToken = Reader.NameTable.Add("NodeToken");
            // Namespace of every element nested inside a PTZConfiguration.
            this.id5_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id16_DefaultPTZSpeed = Reader.NameTable.Add("DefaultPTZSpeed");
            this.id38_PanTilt = Reader.NameTable.Add("PanTilt");
            this.id13_Item = Reader.NameTable.Add("DefaultRelativeZoomTranslationSpace");
            this.id32_FloatRange = Reader.NameTable.Add("FloatRange");
            this.id39_Zoom = Reader.NameTable.Add("Zoom");
            this.id8_UseCount = Reader.NameTable.Add("UseCount");
            this.id10_Item = Reader.NameTable.Add("DefaultAbsolutePantTiltPositionSpace");
            this.id24_EFlip = Reader.NameTable.Add("EFlip");
            this.id23_PTZConfigurationExtension2 = Reader.NameTable.Add("PTZConfigurationExtension2");
            this.id33_Min = Reader.NameTable.Add("Min");
            this.id12_Item = Reader.NameTable.Add("DefaultRelativePanTiltTranslationSpace");
            this.id36_YRange = Reader.NameTable.Add("YRange");
        }
    }
}
