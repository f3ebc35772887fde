/*
 * Turns a GetOSDOptionsResponse XML document into an object graph of OSD option types, reading
 * forward through the XmlReader held by the XmlSerializationReader base.
 * Read18_GetOSDOptionsResponse is the entry point: it checks the root element and hands off to
 * Read17, which descends through OSDConfigurationOptions into the text, image, color, range and
 * extension readers, each consuming its own element from start tag to end tag. The readers compare
 * names by reference against the name-table atoms that InitIDs stores in the id fields, so InitIDs
 * must run against the same reader before any Read method does. Content a reader has no place for
 * goes to UnknownNode; extension readers instead keep child elements as XmlElement objects, and
 * several readers keep extra attributes as XmlAttribute objects.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetOSDOptionsResponse {
    using System.Xml.Serialization;
    /// <summary>
    /// Holds no state besides the inherited reader and the atom fields below. Each Read method
    /// allocates its own result and local buffers, so nested calls share only the reader position,
    /// and each one must leave the reader just past its own element for its caller's loop to
    /// continue.
    /// </summary>
    public class XmlSerializationReaderGetOSDOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Each id field holds the instance returned by Reader.NameTable.Add in InitIDs. Because
        /// the name table hands back one instance per distinct string, the Read methods can test
        /// LocalName and NamespaceURI with reference equality instead of string comparison. The
        /// fields stay null until InitIDs runs, and until then no name comparison can match.
        /// </summary>
        private string id19_DateFormat;
        private string id7_MaximumNumberOfOSDs;
        private string id25_Color;
        private string id10_TextOption;
        private string id42_Date;
        private string id28_IntRange;
        private string id16_OSDImgOptionsExtension;
        private string id30_Max;
        private string id11_ImageOption;
        private string id36_Z;
        private string id4_OSDOptions;
        private string id23_OSDTextOptionsExtension;
        /// <summary>
        /// Holds the type name that Read15_Item accepts in an xsi:type for the configuration
        /// options extension.
        /// </summary>
        private string id13_Item;
        private string id39_Total;
        private string id31_ColorOptions;
        /// <summary>
        /// id2_Item holds the media namespace atom, which only the response wrapper and its
        /// OSDOptions child are matched against.
        /// </summary>
        private string id2_Item;
        private string id38_FloatRange;
        private string id29_Min;
        private string id5_OSDConfigurationOptions;
        private string id37_Colorspace;
        private string id27_OSDColorOptionsExtension;
        private string id17_OSDTextOptions;
        private string id12_Extension;
        private string id40_Image;
        private string id44_DateAndTime;
        private string id24_OSDColorOptions;
        private string id8_Type;
        private string id21_FontColor;
        private string id43_Time;
        /// <summary>
        /// id3_Item is the namespace atom that the attributes of Color and MaximumNumberOfOSDs must
        /// carry. Read17 also uses it as the only type name it accepts in an xsi:type.
        /// </summary>
        private string id3_Item;
        private string id15_ImagePath;
        private string id32_ColorList;
        private string id22_BackgroundColor;
        private string id34_X;
        private string id35_Y;
        /// <summary>
        /// id6_Item holds the schema namespace atom that every nested element name and nested type
        /// check is matched against.
        /// </summary>
        private string id6_Item;
        private string id33_ColorspaceRange;
        private string id9_PositionOption;
        private string id41_PlainText;
        private string id26_Transparent;
        private string id14_OSDImgOptions;
        private string id1_GetOSDOptionsResponse;
        private string id18_FontSizeRange;
        private string id20_TimeFormat;
        
        /// <summary>
        /// Public entry point. It positions on the first content node, then requires the root
        /// element to be GetOSDOptionsResponse in the id2_Item namespace. A root element with any
        /// other name or namespace throws. If the reader is not on an element at all, UnknownNode
        /// reports it against the expected qualified name and the method returns null. The result
        /// is typed as object, so callers cast it to GetOSDOptionsResponse.
        /// </summary>
        public object Read18_GetOSDOptionsResponse() {
            object o = null;
            // MoveToContent skips whitespace, comments and processing instructions, so the
            // NodeType test below sees the first real node rather than a leading declaration or
            // blank line.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both tests are reference comparisons. They succeed only because LocalName and
                // NamespaceURI come from the same name table that InitIDs filled.
                if (((object)(Reader.LocalName) == (object)(this.id1_GetOSDOptionsResponse) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // Passing isNullable false skips xsi:nil handling at the root. Passing
                    // checkType true lets Read17 reject a mismatched xsi:type on the root element.
                    o = this.Read17_GetOSDOptionsResponse(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached when the first content node is not an element, for example at end of
                // input. In that case o stays null and is returned as is.
                UnknownNode(null, "http://www.onvif.org/ver10/media/wsdl:GetOSDOptionsResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds the response wrapper. It rejects a mismatched xsi:type, reports stray attributes,
        /// then loops over the children and binds only the first OSDOptions element; every other
        /// child goes to UnknownNode. An empty or self-closing element returns a wrapper whose
        /// OSDOptions was never assigned.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse Read17_GetOSDOptionsResponse(bool isNullable, bool checkType) {
            // GetXsiType reads the xsi:type attribute of the current element and gives null when
            // there is none. With checkType false the lookup is skipped entirely.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                // When isNullable is true, ReadNull checks for xsi:nil. A nil element makes the
                // method return null below, before any object is created.
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                // An xsi:type is accepted only when its name is the id3_Item atom and its
                // namespace is the id2_Item atom. Any other declared type throws before an object
                // is created.
                if (((object)(xsiType.Name) != (object)(this.id3_Item) 
                            || (object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse o = new Ion.Services.Web.OnVif.Media.GetOSDOptionsResponse();
            // A single flag for the single OSDOptions child. Once it is set, a repeated OSDOptions
            // element no longer matches and is reported as unknown instead of overwriting the
            // first.
            bool[] paramsRead = new bool[1];
            // GetOSDOptionsResponse keeps no extra attributes. Every attribute other than a
            // namespace declaration is therefore reported through UnknownNode and dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // MoveToElement returns the reader from the last attribute visited to the element
            // itself, which the IsEmptyElement and ReadStartElement calls below require.
            Reader.MoveToElement();
            // A self-closing element has no end tag. Skip consumes it, and the method returns
            // without running the child loop or ReadEndElement, either of which would misread the
            // following sibling.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations0 and readerCount0 feed CheckReaderCount at the bottom of the loop.
            // This lets the base class detect passes in which the reader did not move forward,
            // instead of looping on the same node.
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            // Loops over the children until the closing tag. The None test also stops the loop at
            // end of input, so truncated XML cannot keep it running.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id4_OSDOptions) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // The nested reader is called with checkType true, so an xsi:type on
                        // OSDOptions is checked against the id5_OSDConfigurationOptions name in
                        // the schema namespace.
                        o.OSDOptions = this.Read16_OSDConfigurationOptions(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:OSDOptions");
                    }
                }
                else {
                    // Text and other non-element content directly inside the wrapper is also
                    // handed to UnknownNode, with the same expected name.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:OSDOptions");
                }
                // Each branch leaves the reader past the node it handled. MoveToContent then skips
                // whitespace, so the next test sees an element, an end tag or end of input.
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ReadEndElement consumes the wrapper's closing tag, leaving the reader on whatever
            // follows it for the caller.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the options block. Children may appear in any order, because every loop pass tests
        /// all six names. MaximumNumberOfOSDs, TextOption, ImageOption and Extension bind only once
        /// each, while Type and PositionOption are collected into growable buffers. Unknown
        /// attributes are kept in AnyAttr rather than discarded. For example, the children Type
        /// Text, Type Image and one PositionOption give Type an array of two OSDType values and
        /// PositionOption an array of one string.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDConfigurationOptions Read16_OSDConfigurationOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id5_OSDConfigurationOptions) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDConfigurationOptions o = new Ion.Services.Web.OnVif.Common.OSDConfigurationOptions();
            // Each a_ buffer pairs with a ca_ count. The count is the number of filled slots,
            // while the buffer may be longer because EnsureArrayIndex grows it ahead of need.
            // ShrinkArray later trims each buffer to its count.
            Ion.Services.Web.OnVif.Common.OSDType[] a_7_0 = null;
            int ca_7_0 = 0;
            string[] a_10_0 = null;
            int ca_10_0 = 0;
            System.Xml.XmlAttribute[] a_12_0 = null;
            int ca_12_0 = 0;
            // The flags at indexes 0, 3, 4 and 5 guard the single-valued children. Type and
            // PositionOption are appended on every occurrence and take no flag.
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the attribute the reader is on into an XmlAttribute
                    // owned by the serializer's document, so the attribute outlives the reader's
                    // position. ParseWsdlArrayType then inspects it before it is appended to the
                    // AnyAttr buffer.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns the same buffer while ca_12_0 is inside its length,
                    // and a larger copy once the count reaches the end. Assigning the result back
                    // is required, or the write below would land past the old array's end.
                    a_12_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_12_0, ca_12_0, typeof(System.Xml.XmlAttribute))));
                    a_12_0[ca_12_0++] = attr;
                }
            }
            // Setting the arrays before the empty-element check leaves the properties set on every
            // return path. ShrinkArray with isNullable true gives null for a buffer that was never
            // created, and otherwise an array exactly ca long. So an element carrying one unknown
            // attribute gets AnyAttr of length one, and Type and PositionOption stay null.
            o.Type = ((Ion.Services.Web.OnVif.Common.OSDType[])(base.ShrinkArray(a_7_0, ca_7_0, typeof(Ion.Services.Web.OnVif.Common.OSDType), true)));
            o.PositionOption = ((string[])(base.ShrinkArray(a_10_0, ca_10_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_12_0, ca_12_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing options element ends here. The assignments are repeated so the
            // properties reflect only the attributes gathered above.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.Type = ((Ion.Services.Web.OnVif.Common.OSDType[])(base.ShrinkArray(a_7_0, ca_7_0, typeof(Ion.Services.Web.OnVif.Common.OSDType), true)));
                o.PositionOption = ((string[])(base.ShrinkArray(a_10_0, ca_10_0, typeof(string), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_12_0, ca_12_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            // ReadStartElement consumes the start tag, so the loop below begins at the first child
            // or at the closing tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id7_MaximumNumberOfOSDs) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // MaximumNumberOfOSDs is read by its own attribute-based reader. A second
                        // occurrence fails the paramsRead[0] test and drops through to
                        // UnknownNode.
                        o.MaximumNumberOfOSDs = this.Read2_MaximumNumberOfOSDs(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((object)(Reader.LocalName) == (object)(this.id8_Type) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            // Every Type child is appended, so duplicates such as two Text entries
                            // are both kept, in document order.
                            a_7_0 = ((Ion.Services.Web.OnVif.Common.OSDType[])(base.EnsureArrayIndex(a_7_0, ca_7_0, typeof(Ion.Services.Web.OnVif.Common.OSDType))));
                            // ReadElementString returns the element's text and advances past it.
                            // Read3_OSDType then maps that exact text to an enum value and throws
                            // for anything else, which aborts the whole read.
                            a_7_0[ca_7_0++] = this.Read3_OSDType(Reader.ReadElementString());
                        }
                        else {
                            if (((object)(Reader.LocalName) == (object)(this.id9_PositionOption) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                a_10_0 = ((string[])(base.EnsureArrayIndex(a_10_0, ca_10_0, typeof(string))));
                                // PositionOption text is stored exactly as read, with no
                                // CollapseWhitespace step, unlike ImagePath and Colorspace
                                // elsewhere in this reader.
                                a_10_0[ca_10_0++] = Reader.ReadElementString();
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id10_TextOption) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    // TextOption, ImageOption and Extension each bind on first
                                    // occurrence only, like MaximumNumberOfOSDs. A later duplicate
                                    // is reported rather than replacing the earlier object.
                                    o.TextOption = this.Read12_OSDTextOptions(false, true);
                                    paramsRead[3] = true;
                                }
                                else {
                                    if (((paramsRead[4] == false) 
                                                && ((object)(Reader.LocalName) == (object)(this.id11_ImageOption) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                        o.ImageOption = this.Read14_OSDImgOptions(false, true);
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        if (((paramsRead[5] == false) 
                                                    && ((object)(Reader.LocalName) == (object)(this.id12_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                            o.Extension = this.Read15_Item(false, true);
                                            paramsRead[5] = true;
                                        }
                                        else {
                                            // The comma-separated list names the elements expected
                                            // at this point, and UnknownNode uses it when it
                                            // reports the unexpected child.
                                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:MaximumNumberOfOSDs, http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:PositionOption, http://www.onvif.org/ver10/schema:TextOption, http://www.onvif.org/ver10/schema:ImageOption, http://www.onvif.org/ver10/schema:Extension");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:MaximumNumberOfOSDs, http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:PositionOption, http://www.onvif.org/ver10/schema:TextOption, http://www.onvif.org/ver10/schema:ImageOption, http://www.onvif.org/ver10/schema:Extension");
                }
                // Skips whitespace between children, then lets CheckReaderCount confirm that the
                // pass moved the reader.
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Trims the buffers once the loop ends. For example, three Type children leave ca_7_0
            // at 3, so Type becomes a three-element array even when the underlying buffer is
            // longer.
            o.Type = ((Ion.Services.Web.OnVif.Common.OSDType[])(base.ShrinkArray(a_7_0, ca_7_0, typeof(Ion.Services.Web.OnVif.Common.OSDType), true)));
            o.PositionOption = ((string[])(base.ShrinkArray(a_10_0, ca_10_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_12_0, ca_12_0, typeof(System.Xml.XmlAttribute), true)));
            // Consumes the closing tag of the options element, returning control to Read17's loop
            // positioned after it.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the configuration options extension as open content. Every child element, whatever
        /// its name or namespace, is captured whole into Any, and every attribute other than a
        /// namespace declaration goes into AnyAttr. Only an xsi:type naming the id13_Item atom in
        /// the schema namespace passes the type check.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDConfigurationOptionsExtension Read15_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id13_Item) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDConfigurationOptionsExtension o = new Ion.Services.Web.OnVif.Common.OSDConfigurationOptionsExtension();
            // a_1_0 gathers child elements and a_2_0 gathers attributes. Both stay null until
            // their first item arrives, so an extension with neither ends with both properties
            // null.
            System.Xml.XmlElement[] a_1_0 = null;
            int ca_1_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_2_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[ca_2_0++] = attr;
                }
            }
            // Any is set here while still empty, so an element that has attributes but no children
            // ends with Any null and AnyAttr populated.
            o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing extension returns after re-trimming both buffers. Only attributes can
            // have been collected by then.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // ReadXmlNode(false) reads the entire child subtree into an XmlElement and
                    // advances past it. For example, two arbitrary children inside the extension
                    // give Any a length of two, in document order.
                    a_1_0 = ((System.Xml.XmlElement[])(base.EnsureArrayIndex(a_1_0, ca_1_0, typeof(System.Xml.XmlElement))));
                    a_1_0[ca_1_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Non-element content, such as text directly inside the extension, goes to
                    // UnknownNode with an empty expected list, since no named children are defined
                    // here.
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // The attribute buffer is trimmed before the element buffer. The order has no effect
            // because the two buffers are independent.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads image OSD options. Each ImagePath child is appended as a string, an Extension
        /// child binds once, and unknown attributes go to AnyAttr. A second Extension element fails
        /// the paramsRead[1] test and is reported as unknown.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDImgOptions Read14_OSDImgOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id14_OSDImgOptions) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDImgOptions o = new Ion.Services.Web.OnVif.Common.OSDImgOptions();
            // a_2_0 collects ImagePath strings and a_4_0 collects extra attributes. Each has its
            // own count and is trimmed into its property at each return.
            string[] a_2_0 = null;
            int ca_2_0 = 0;
            System.Xml.XmlAttribute[] a_4_0 = null;
            int ca_4_0 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_4_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute))));
                    a_4_0[ca_4_0++] = attr;
                }
            }
            // Sets the properties from the attribute pass before the empty check. ImagePath is
            // still null at this point because no children have been read.
            o.ImagePath = ((string[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.ImagePath = ((string[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(string), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id15_ImagePath) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        a_2_0 = ((string[])(base.EnsureArrayIndex(a_2_0, ca_2_0, typeof(string))));
                        // ImagePath text is normalized by CollapseWhitespace before it is stored.
                        // For example, two ImagePath children give an ImagePath array of two
                        // normalized strings.
                        a_2_0[ca_2_0++] = this.CollapseWhitespace(Reader.ReadElementString());
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id12_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // The image extension is read by Read13 with a type check, and the
                            // returned object replaces nothing because the flag stops later
                            // duplicates.
                            o.Extension = this.Read13_OSDImgOptionsExtension(false, true);
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:ImagePath, http://www.onvif.org/ver10/schema:Extension");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:ImagePath, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Trims both buffers after the last child so ImagePath and AnyAttr are exactly as long
            // as what was read, or null when nothing was.
            o.ImagePath = ((string[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_4_0, ca_4_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the image options extension with the same open-content handling as Read15_Item:
        /// child elements go whole into Any, extra attributes go into AnyAttr, and only the
        /// accepted xsi:type name differs.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDImgOptionsExtension Read13_OSDImgOptionsExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id16_OSDImgOptionsExtension) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDImgOptionsExtension o = new Ion.Services.Web.OnVif.Common.OSDImgOptionsExtension();
            System.Xml.XmlElement[] a_1_0 = null;
            int ca_1_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_2_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[ca_2_0++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing image extension carries only attributes, so Any ends null here.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child subtree becomes one XmlElement appended in order. The reader ends
                    // past the child's end tag, ready for the next pass.
                    a_1_0 = ((System.Xml.XmlElement[])(base.EnsureArrayIndex(a_1_0, ca_1_0, typeof(System.Xml.XmlElement))));
                    a_1_0[ca_1_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Text directly inside the extension is reported, not stored, because Any
                    // holds elements only.
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads text OSD options. Type, DateFormat and TimeFormat are repeated string lists, while
        /// FontSizeRange, FontColor, BackgroundColor and Extension bind once each. FontColor and
        /// BackgroundColor share Read10_OSDColorOptions, and FontSizeRange shares Read4_IntRange
        /// with the Transparent value of color options. Example: two DateFormat children and a
        /// FontSizeRange with Min 8 and Max 32 give a two-element DateFormat array and an IntRange
        /// from 8 to 32.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDTextOptions Read12_OSDTextOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id17_OSDTextOptions) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDTextOptions o = new Ion.Services.Web.OnVif.Common.OSDTextOptions();
            // Three string buffers, one for each repeated child, plus the attribute buffer a_5_0.
            // Each one is trimmed into its property at every return.
            string[] a_1_0 = null;
            int ca_1_0 = 0;
            string[] a_2_0 = null;
            int ca_2_0 = 0;
            string[] a_3_0 = null;
            int ca_3_0 = 0;
            System.Xml.XmlAttribute[] a_5_0 = null;
            int ca_5_0 = 0;
            // The flags at indexes 1, 4, 5 and 6 guard FontSizeRange, FontColor, BackgroundColor
            // and Extension. The repeated string lists need none.
            bool[] paramsRead = new bool[8];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_5_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute))));
                    a_5_0[ca_5_0++] = attr;
                }
            }
            // Sets every list property before the empty check, so a self-closing TextOption ends
            // with the three lists null and only AnyAttr possibly set.
            o.Type = ((string[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(string), true)));
            o.DateFormat = ((string[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(string), true)));
            o.TimeFormat = ((string[])(base.ShrinkArray(a_3_0, ca_3_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.Type = ((string[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(string), true)));
                o.DateFormat = ((string[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(string), true)));
                o.TimeFormat = ((string[])(base.ShrinkArray(a_3_0, ca_3_0, typeof(string), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Type here is a plain string, not the OSDType enum used in
                    // OSDConfigurationOptions. Any text is therefore accepted without mapping, and
                    // unknown values do not throw.
                    if (((object)(Reader.LocalName) == (object)(this.id8_Type) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        a_1_0 = ((string[])(base.EnsureArrayIndex(a_1_0, ca_1_0, typeof(string))));
                        a_1_0[ca_1_0++] = Reader.ReadElementString();
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id18_FontSizeRange) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // FontSizeRange is parsed as integers by Read4_IntRange. Non-numeric
                            // Min or Max text throws out of the whole read.
                            o.FontSizeRange = this.Read4_IntRange(false, true);
                            paramsRead[1] = true;
                        }
                        else {
                            if (((object)(Reader.LocalName) == (object)(this.id19_DateFormat) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                a_2_0 = ((string[])(base.EnsureArrayIndex(a_2_0, ca_2_0, typeof(string))));
                                // DateFormat and TimeFormat strings are kept as read, without
                                // whitespace normalization, and duplicates are preserved.
                                a_2_0[ca_2_0++] = Reader.ReadElementString();
                            }
                            else {
                                if (((object)(Reader.LocalName) == (object)(this.id20_TimeFormat) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                    a_3_0 = ((string[])(base.EnsureArrayIndex(a_3_0, ca_3_0, typeof(string))));
                                    a_3_0[ca_3_0++] = Reader.ReadElementString();
                                }
                                else {
                                    if (((paramsRead[4] == false) 
                                                && ((object)(Reader.LocalName) == (object)(this.id21_FontColor) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                        // The same reader serves both color properties; the
                                        // matched name and flag index decide which property
                                        // receives the result. A second FontColor is reported as
                                        // unknown rather than filling BackgroundColor.
                                        o.FontColor = this.Read10_OSDColorOptions(false, true);
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        if (((paramsRead[5] == false) 
                                                    && ((object)(Reader.LocalName) == (object)(this.id22_BackgroundColor) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                            o.BackgroundColor = this.Read10_OSDColorOptions(false, true);
                                            paramsRead[5] = true;
                                        }
                                        else {
                                            if (((paramsRead[6] == false) 
                                                        && ((object)(Reader.LocalName) == (object)(this.id12_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                                // The text extension is read by
                                                // Read11_OSDTextOptionsExtension, which keeps
                                                // arbitrary children and attributes as raw nodes.
                                                o.Extension = this.Read11_OSDTextOptionsExtension(false, true);
                                                paramsRead[6] = true;
                                            }
                                            else {
                                                this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:FontSizeRange, http://www.onvif.org/ver10/schema:DateFormat, http://www.onvif.org/ver10/schema:TimeFormat, http://www.onvif.org/ver10/schema:FontColor, http://www.onvif.org/ver10/schema:BackgroundColor, http://www.onvif.org/ver10/schema:Extension");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Non-element content inside TextOption, such as stray text, is reported with
                    // the same list of expected names.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Type, http://www.onvif.org/ver10/schema:FontSizeRange, http://www.onvif.org/ver10/schema:DateFormat, http://www.onvif.org/ver10/schema:TimeFormat, http://www.onvif.org/ver10/schema:FontColor, http://www.onvif.org/ver10/schema:BackgroundColor, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // Final trim of all four buffers. For example, one TimeFormat child and no DateFormat
            // children give TimeFormat a one-element array and leave DateFormat null.
            o.Type = ((string[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(string), true)));
            o.DateFormat = ((string[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(string), true)));
            o.TimeFormat = ((string[])(base.ShrinkArray(a_3_0, ca_3_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_5_0, ca_5_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the text options extension with the same open-content handling as Read15_Item.
        /// Child elements go whole into Any and extra attributes into AnyAttr; only the xsi:type
        /// name it accepts differs.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDTextOptionsExtension Read11_OSDTextOptionsExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id23_OSDTextOptionsExtension) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDTextOptionsExtension o = new Ion.Services.Web.OnVif.Common.OSDTextOptionsExtension();
            System.Xml.XmlElement[] a_1_0 = null;
            int ca_1_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_2_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[ca_2_0++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing text extension returns with whatever attributes were collected and
            // Any null.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // ReadXmlNode(false) captures the child with all its descendants, so nested
                    // structure is preserved for callers to inspect.
                    a_1_0 = ((System.Xml.XmlElement[])(base.EnsureArrayIndex(a_1_0, ca_1_0, typeof(System.Xml.XmlElement))));
                    a_1_0[ca_1_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one set of color options: a Color child through Read8_ColorOptions, a Transparent
        /// child as an integer range, and an Extension. Each binds once, and unknown attributes are
        /// kept in AnyAttr. The child named Color here is read as ColorOptions, not as the Color
        /// type that ColorList entries use.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDColorOptions Read10_OSDColorOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id24_OSDColorOptions) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDColorOptions o = new Ion.Services.Web.OnVif.Common.OSDColorOptions();
            System.Xml.XmlAttribute[] a_0_0 = null;
            int ca_0_0 = 0;
            // Slots 0, 1 and 2 guard Color, Transparent and Extension. These are the only
            // single-valued children this reader binds.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_0_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_0_0, ca_0_0, typeof(System.Xml.XmlAttribute))));
                    a_0_0[ca_0_0++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_0_0, ca_0_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing color options element returns with only AnyAttr possibly set. Color,
            // Transparent and Extension stay unassigned.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_0_0, ca_0_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id25_Color) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // Only the first Color child is bound. A repeated one fails the flag test
                        // and goes to UnknownNode.
                        o.Color = this.Read8_ColorOptions(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id26_Transparent) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // Transparent uses the integer range reader, so its Min and Max must
                            // be integer text.
                            o.Transparent = this.Read4_IntRange(false, true);
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id12_Extension) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                // The color extension is read by Read9, which stores arbitrary
                                // children and attributes as raw nodes.
                                o.Extension = this.Read9_OSDColorOptionsExtension(false, true);
                                paramsRead[2] = true;
                            }
                            else {
                                this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Color, http://www.onvif.org/ver10/schema:Transparent, http://www.onvif.org/ver10/schema:Extension");
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Color, http://www.onvif.org/ver10/schema:Transparent, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_0_0, ca_0_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the color options extension with the same open-content handling as Read15_Item:
        /// every child element into Any, and every non-namespace attribute into AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDColorOptionsExtension Read9_OSDColorOptionsExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id27_OSDColorOptionsExtension) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.OSDColorOptionsExtension o = new Ion.Services.Web.OnVif.Common.OSDColorOptionsExtension();
            System.Xml.XmlElement[] a_1_0 = null;
            int ca_1_0 = 0;
            System.Xml.XmlAttribute[] a_2_0 = null;
            int ca_2_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_2_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute))));
                    a_2_0[ca_2_0++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing color extension returns after trimming the attribute buffer. Any
            // stays null because no children were read.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child element, whatever its name, is appended in order as an
                    // XmlElement.
                    a_1_0 = ((System.Xml.XmlElement[])(base.EnsureArrayIndex(a_1_0, ca_1_0, typeof(System.Xml.XmlElement))));
                    a_1_0[ca_1_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_2_0, ca_2_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an IntRange from Min and Max children, each parsed by XmlConvert.ToInt32. Text
        /// such as abc throws a FormatException, and a value beyond the Int32 range throws an
        /// OverflowException; either one ends the whole read. Missing children leave their
        /// properties unassigned, and a repeated Min is reported as unknown instead of overwriting
        /// the first. Example: Min 0 and Max 100 give Min 0 and Max 100.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.IntRange Read4_IntRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id28_IntRange) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.IntRange o = new Ion.Services.Web.OnVif.Common.IntRange();
            bool[] paramsRead = new bool[2];
            // IntRange has no AnyAttr. Stray attributes other than namespace declarations are
            // reported through UnknownNode and dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing range returns with neither Min nor Max assigned.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id29_Min) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // ToInt32 accepts integer text with optional sign and surrounding
                        // whitespace, but not a decimal such as 1.5, which throws.
                        o.Min = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id30_Max) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.Max = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            // Reports any child other than a first Min or a first Max, including a
                            // second Min after one was already bound.
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads color options into an Items array that mixes Color and ColorspaceRange objects in
        /// document order. Each ColorList child becomes a Color through Read5_Color, and each
        /// ColorspaceRange child a ColorspaceRange through Read7. Callers must test each item's
        /// type. Example: ColorList, ColorList, ColorspaceRange yields Items of length three, with
        /// two Color entries followed by one ColorspaceRange.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ColorOptions Read8_ColorOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id31_ColorOptions) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ColorOptions o = new Ion.Services.Web.OnVif.Common.ColorOptions();
            // A single object buffer holds both kinds of entry, which is what keeps their relative
            // order in Items.
            object[] a_0_0 = null;
            int ca_0_0 = 0;
            System.Xml.XmlAttribute[] a_1_0 = null;
            int ca_1_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_1_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute))));
                    a_1_0[ca_1_0++] = attr;
                }
            }
            // Items and AnyAttr are set before the empty check, so a self-closing ColorOptions
            // ends with Items null.
            o.Items = ((object[])(base.ShrinkArray(a_0_0, ca_0_0, typeof(object), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.Items = ((object[])(base.ShrinkArray(a_0_0, ca_0_0, typeof(object), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id32_ColorList) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        a_0_0 = ((object[])(base.EnsureArrayIndex(a_0_0, ca_0_0, typeof(object))));
                        // Each ColorList entry is read with a type check against the id25_Color
                        // name. Its values come from attributes, not child elements.
                        a_0_0[ca_0_0++] = this.Read5_Color(false, true);
                    }
                    else {
                        if (((object)(Reader.LocalName) == (object)(this.id33_ColorspaceRange) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            a_0_0 = ((object[])(base.EnsureArrayIndex(a_0_0, ca_0_0, typeof(object))));
                            // Each ColorspaceRange entry is type-checked against the
                            // id33_ColorspaceRange name and appended to the same buffer as the
                            // Color entries.
                            a_0_0[ca_0_0++] = this.Read7_ColorspaceRange(false, true);
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:ColorList, http://www.onvif.org/ver10/schema:ColorspaceRange");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:ColorList, http://www.onvif.org/ver10/schema:ColorspaceRange");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            // Trims the shared buffer to the number of entries read, so Items holds exactly the
            // Color and ColorspaceRange objects found.
            o.Items = ((object[])(base.ShrinkArray(a_0_0, ca_0_0, typeof(object), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a colorspace range: X, Y and Z children each through Read6_FloatRange, and
        /// Colorspace as normalized text. Each binds once, and unknown attributes go to AnyAttr.
        /// Missing children leave their properties unassigned.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ColorspaceRange Read7_ColorspaceRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id33_ColorspaceRange) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ColorspaceRange o = new Ion.Services.Web.OnVif.Common.ColorspaceRange();
            System.Xml.XmlAttribute[] a_1_0 = null;
            int ca_1_0 = 0;
            // Slots 0 through 3 guard X, Y, Z and Colorspace, in that order.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_1_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute))));
                    a_1_0[ca_1_0++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations11 = 0;
            int readerCount11 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id34_X) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // X, Y and Z share one FloatRange reader. The matched name alone decides
                        // which property receives the result.
                        o.X = this.Read6_FloatRange(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id35_Y) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.Y = this.Read6_FloatRange(false, true);
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id36_Z) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o.Z = this.Read6_FloatRange(false, true);
                                paramsRead[2] = true;
                            }
                            else {
                                if (((paramsRead[3] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id37_Colorspace) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    // Colorspace is read here as element text through
                                    // CollapseWhitespace, whereas Read5_Color takes the same name
                                    // from an attribute.
                                    o.Colorspace = this.CollapseWhitespace(Reader.ReadElementString());
                                    paramsRead[3] = true;
                                }
                                else {
                                    // Reports any child other than a first X, Y, Z or Colorspace,
                                    // including a repeated one.
                                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:X, http://www.onvif.org/ver10/schema:Y, http://www.onvif.org/ver10/schema:Z, http://www.onvif.org/ver10/schema:Colorspace");
                                }
                            }
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:X, http://www.onvif.org/ver10/schema:Y, http://www.onvif.org/ver10/schema:Z, http://www.onvif.org/ver10/schema:Colorspace");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Same structure as Read4_IntRange, but Min and Max are parsed with XmlConvert.ToSingle,
        /// which also accepts the special values INF, -INF and NaN. Example: Min 0.0 and Max 1.0
        /// give a range from 0 to 1, while text such as 1,5 throws a FormatException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FloatRange Read6_FloatRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id38_FloatRange) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.FloatRange o = new Ion.Services.Web.OnVif.Common.FloatRange();
            bool[] paramsRead = new bool[2];
            // FloatRange keeps no extra attributes, so any non-namespace attribute is reported and
            // dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id29_Min) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // ToSingle parses with invariant rules, so a period is the only decimal
                        // separator accepted.
                        o.Min = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id30_Max) && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            o.Max = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                        }
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Color whose X, Y, Z and Colorspace values come from attributes, not children,
        /// and only when the attribute carries the id3_Item namespace atom. Each attribute binds
        /// once. Any other attribute except a namespace declaration is reported through
        /// UnknownNode, and any child content is reported too, so only the attributes produce data.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Color Read5_Color(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id25_Color) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Color o = new Ion.Services.Web.OnVif.Common.Color();
            // Slots 0 through 3 track X, Y, Z and Colorspace while the reader walks the
            // attributes.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                // Matching happens while the reader sits on each attribute, so Reader.Value is
                // that attribute's text. For example, X="0.5" sets X to 0.5f.
                if (((paramsRead[0] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id34_X) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.X = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    paramsRead[0] = true;
                }
                else {
                    if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id35_Y) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                        o.Y = System.Xml.XmlConvert.ToSingle(Reader.Value);
                        paramsRead[1] = true;
                    }
                    else {
                        if (((paramsRead[2] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id36_Z) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                            o.Z = System.Xml.XmlConvert.ToSingle(Reader.Value);
                            paramsRead[2] = true;
                        }
                        else {
                            if (((paramsRead[3] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id37_Colorspace) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                // Colorspace passes through CollapseWhitespace, while X, Y and Z
                                // go through ToSingle, which throws on non-numeric text.
                                o.Colorspace = this.CollapseWhitespace(Reader.Value);
                                paramsRead[3] = true;
                            }
                            else {
                                // Namespace declarations are skipped silently; every other
                                // unmatched attribute is reported. Color has no AnyAttr to keep
                                // them in.
                                if (!IsXmlnsAttribute(Reader.Name)) {
                                    this.UnknownNode(((object)(o)), ":X, :Y, :Z, :Colorspace");
                                }
                            }
                        }
                    }
                }
            }
            Reader.MoveToElement();
            // The usual ColorList entry is self-closing, so the reader returns here with only
            // attribute values set.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = base.ReaderCount;
            // Color defines no child elements, so every node inside it is reported through
            // UnknownNode until the end tag.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps element text to an OSDType by exact, case-sensitive match. Text such as text, or
        /// Text with surrounding spaces, matches no case and throws through
        /// CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.OSDType Read3_OSDType(string s) {
            switch (s) {
                case "Text":
                    return Ion.Services.Web.OnVif.Common.OSDType.Text;
                case "Image":
                    return Ion.Services.Web.OnVif.Common.OSDType.Image;
                case "Extended":
                    return Ion.Services.Web.OnVif.Common.OSDType.Extended;
                default:
                    throw base.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.OSDType));
            }
        }
        
        /// <summary>
        /// Reads MaximumNumberOfOSDs entirely from attributes in the id3_Item namespace: Total,
        /// Image, PlainText, Date, Time and DateAndTime, each parsed with XmlConvert.ToInt32 and
        /// bound once. Each optional value also sets its Specified flag, so its presence can be
        /// told apart from a zero default; Total sets no flag. Attributes that match none of these
        /// and are not namespace declarations are kept in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs Read2_MaximumNumberOfOSDs(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable)) {
                isNull = this.ReadNull();
            }
            if (((checkType != false) 
                        && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id7_MaximumNumberOfOSDs) 
                            || (object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs o = new Ion.Services.Web.OnVif.Common.MaximumNumberOfOSDs();
            System.Xml.XmlAttribute[] a_6_0 = null;
            int ca_6_0 = 0;
            // Slots 0 to 5 track the six known attributes in the order they are tested below.
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id39_Total) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // Example: Total="8" Image="2" gives Total 8 and Image 2 with ImageSpecified
                    // true. PlainText, Date, Time and DateAndTime keep their defaults, and their
                    // Specified flags stay unset.
                    o.Total = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    paramsRead[0] = true;
                }
                else {
                    if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id40_Image) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                        o.Image = System.Xml.XmlConvert.ToInt32(Reader.Value);
                        o.ImageSpecified = true;
                        paramsRead[1] = true;
                    }
                    else {
                        if (((paramsRead[2] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id41_PlainText) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                            o.PlainText = System.Xml.XmlConvert.ToInt32(Reader.Value);
                            o.PlainTextSpecified = true;
                            paramsRead[2] = true;
                        }
                        else {
                            if (((paramsRead[3] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id42_Date) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                o.Date = System.Xml.XmlConvert.ToInt32(Reader.Value);
                                o.DateSpecified = true;
                                paramsRead[3] = true;
                            }
                            else {
                                if (((paramsRead[4] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id43_Time) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                    o.Time = System.Xml.XmlConvert.ToInt32(Reader.Value);
                                    o.TimeSpecified = true;
                                    paramsRead[4] = true;
                                }
                                else {
                                    if (((paramsRead[5] == false) 
                                                && ((object)(Reader.LocalName) == (object)(this.id44_DateAndTime) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                        o.DateAndTime = System.Xml.XmlConvert.ToInt32(Reader.Value);
                                        o.DateAndTimeSpecified = true;
                                        paramsRead[5] = true;
                                    }
                                    else {
                                        if (!IsXmlnsAttribute(Reader.Name)) {
                                            // An unrecognized attribute is copied into the
                                            // serializer's document and kept in AnyAttr, unlike
                                            // Read5_Color, which reports such attributes and drops
                                            // them.
                                            System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                                            this.ParseWsdlArrayType(attr);
                                            a_6_0 = ((System.Xml.XmlAttribute[])(base.EnsureArrayIndex(a_6_0, ca_6_0, typeof(System.Xml.XmlAttribute))));
                                            a_6_0[ca_6_0++] = attr;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // AnyAttr is final once the attribute pass ends; it is set again at each return only
            // to keep the paths uniform.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_6_0, ca_6_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_6_0, ca_6_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations14 = 0;
            int readerCount14 = base.ReaderCount;
            // MaximumNumberOfOSDs defines no child elements, so everything inside it is reported
            // through UnknownNode.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(base.ShrinkArray(a_6_0, ca_6_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Registers no callbacks; every type in this reader is read by the direct methods above.
        /// </summary>
        protected override void InitCallbacks() {
            
        }
        
        /// <summary>
        /// Adds each name and namespace used by the Read methods to the reader's name table and
        /// keeps the returned instance. The reference comparisons rely on these atoms, so any new
        /// element or attribute name must be added here and compared through its field rather than
        /// through a string literal.
        /// </summary>
        protected override void InitIDs() {
            this.id19_DateFormat = Reader.NameTable.Add("DateFormat");
            this.id7_MaximumNumberOfOSDs = Reader.NameTable.Add("MaximumNumberOfOSDs");
            this.id25_Color = Reader.NameTable.Add("Color");
            this.id10_TextOption = Reader.NameTable.Add("TextOption");
            this.id42_Date = Reader.NameTable.Add("Date");
            this.id28_IntRange = Reader.NameTable.Add("IntRange");
            this.id16_OSDImgOptionsExtension = Reader.NameTable.Add("OSDImgOptionsExtension");
            this.id30_Max = Reader.NameTable.Add("Max");
            this.id11_ImageOption = Reader.NameTable.Add("ImageOption");
            this.id36_Z = Reader.NameTable.Add("Z");
            this.id4_OSDOptions = Reader.NameTable.Add("OSDOptions");
            this.id23_OSDTextOptionsExtension = Reader.NameTable.Add("OSDTextOptionsExtension");
            this.id13_Item = Reader.NameTable.Add("OSDConfigurationOptionsExtension");
            this.id39_Total = Reader.NameTable.Add("Total");
            this.id31_ColorOptions = Reader.NameTable.Add("ColorOptions");
            // The media namespace atom, matched only by the response wrapper and its OSDOptions
            // child.
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            this.id38_FloatRange = Reader.NameTable.Add("FloatRange");
            this.id29_Min = Reader.NameTable.Add("Min");
            this.id5_OSDConfigurationOptions = Reader.NameTable.Add("OSDConfigurationOptions");
            this.id37_Colorspace = Reader.NameTable.Add("Colorspace");
            this.id27_OSDColorOptionsExtension = Reader.NameTable.Add("OSDColorOptionsExtension");
            this.id17_OSDTextOptions = Reader.NameTable.Add("OSDTextOptions");
            this.id12_Extension = Reader.NameTable.Add("Extension");
            this.id40_Image = Reader.NameTable.Add("Image");
            this.id44_DateAndTime = Reader.NameTable.Add("DateAndTime");
            this.id24_OSDColorOptions = Reader.NameTable.Add("OSDColorOptions");
            this.id8_Type = Reader.NameTable.Add("Type");
            this.id21_FontColor = Reader.NameTable.Add("FontColor");
            this.id43_Time = Reader.NameTable.Add("Time");
            this.id3_Item = Reader.NameTable.Add("");
            this.id15_ImagePath = Reader.NameTable.Add("ImagePath");
            this.id32_ColorList = Reader.NameTable.Add("ColorList");
            this.id22_BackgroundColor = Reader.NameTable.Add("BackgroundColor");
            this.id34_X = Reader.NameTable.Add("X");
            this.id35_Y = Reader.NameTable.Add("Y");
            // The schema namespace atom, shared by every nested element name and nested xsi:type
            // check.
            this.id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id33_ColorspaceRange = Reader.NameTable.Add("ColorspaceRange");
            this.id9_PositionOption = Reader.NameTable.Add("PositionOption");
            this.id41_PlainText = Reader.NameTable.Add("PlainText");
            this.id26_Transparent = Reader.NameTable.Add("Transparent");
            this.id14_OSDImgOptions = Reader.NameTable.Add("OSDImgOptions");
            this.id1_GetOSDOptionsResponse = Reader.NameTable.Add("GetOSDOptionsResponse");
            this.id18_FontSizeRange = Reader.NameTable.Add("FontSizeRange");
            this.id20_TimeFormat = Reader.NameTable.Add("TimeFormat");
        }
    }
}
