/*
 * Builds a GetNodesResponse object graph from XML by walking an XmlReader forward once.
 * Read83_GetNodesResponse takes the root element and hands it to Read82, which reads each PTZNode
 * child through Read81. Read81 descends into Read75 for the coordinate spaces and into Read80 for
 * the node extension, and from there to the preset-tour, space-description and range readers.
 * Names are tested by reference against strings that InitIDs stored in the reader's NameTable, so
 * InitIDs must have run before any Read method. Each reader leaves the XmlReader just past the
 * element it consumed, so the caller's loop continues at the next sibling.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetNodesResponse {
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// Extends the framework's XmlSerializationReader, whose protected helpers (Reader, Document,
    /// EnsureArrayIndex, ShrinkArray, UnknownNode, CheckReaderCount, ReadEndElement and others) do
    /// the low-level work. The class itself only decides, element by element, which member a piece
    /// of XML fills. The Read methods share no state beyond the reader and the name fields, so each
    /// call builds and returns fresh objects.
    /// </summary>
    public class XmlSerializationReaderGetNodesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each field below holds an atomized copy of one element, attribute, type or namespace
        /// name, filled by InitIDs from the reader's NameTable. XmlReader hands back LocalName and
        /// NamespaceURI as instances from that same table, so the Read methods can compare with
        /// (object)a == (object)b instead of string equality. A field left null would match
        /// nothing, and every element would then be treated as unknown. id24_Item holds the
        /// RelativePanTiltTranslationSpace element name used in Read75.
        /// </summary>
        private string id24_Item;
        
        private string id15_SupportedPresetTour;
        
        /// <summary>
        /// Serves two roles: it is the namespace that the token and FixedHomePosition attributes
        /// must carry in Read81, and the only xsi:type name that Read82 accepts when type checking
        /// is switched on.
        /// </summary>
        private string id3_Item;
        
        private string id7_FixedHomePosition;
        
        private string id32_URI;
        
        private string id6_token;
        
        private string id11_HomeSupported;
        
        private string id27_ContinuousZoomVelocitySpace;
        
        private string id16_PTZNodeExtension2;
        
        private string id13_Extension;
        
        private string id10_MaximumNumberOfPresets;
        
        private string id29_ZoomSpeedSpace;
        
        private string id34_FloatRange;
        
        private string id14_PTZNodeExtension;
        
        private string id26_ContinuousPanTiltVelocitySpace;
        
        private string id38_YRange;
        
        private string id30_PTZSpacesExtension;
        
        private string id8_Name;
        
        private string id17_PTZPresetTourSupported;
        
        private string id19_PTZPresetTourOperation;
        
        private string id33_XRange;
        
        private string id31_Space1DDescription;
        
        private string id21_PTZSpaces;
        
        private string id18_MaximumNumberOfPresetTours;
        
        /// <summary>
        /// Namespace of the GetNodesResponse root and of its PTZNode children; everything below a
        /// PTZNode is matched against id5_Item instead.
        /// </summary>
        private string id2_Item;
        
        private string id22_AbsolutePanTiltPositionSpace;
        
        private string id12_AuxiliaryCommands;
        
        private string id4_PTZNode;
        
        private string id23_AbsoluteZoomPositionSpace;
        
        /// <summary>
        /// Namespace shared by every element inside a PTZNode, and by all xsi:type names checked
        /// from Read81 downward.
        /// </summary>
        private string id5_Item;
        
        private string id1_GetNodesResponse;
        
        private string id28_PanTiltSpeedSpace;
        
        /// <summary>
        /// Type name checked by Read77, which reads the Extension element found inside
        /// SupportedPresetTour.
        /// </summary>
        private string id20_Item;
        
        private string id37_Space2DDescription;
        
        private string id35_Min;
        
        private string id9_SupportedPTZSpaces;
        
        private string id25_RelativeZoomTranslationSpace;
        
        private string id36_Max;
        
        /// <summary>
        /// Public entry point. It returns the parsed GetNodesResponse typed as object, or null when
        /// the reader is not on an element after skipping leading content, so the caller must cast
        /// the result and allow for null.
        /// </summary>
        public object Read83_GetNodesResponse() {
            object o = null;
            // Skips whitespace, comments and processing instructions so the node-type test below
            // sees the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // An element with the right local name but the wrong namespace fails this test
                // just as a wrong name does, because both parts must be the atomized instances
                // from InitIDs.
                if ((((object)(Reader.LocalName) == (object)id1_GetNodesResponse) 
                            && ((object)(Reader.NamespaceURI) == (object)id2_Item))) {
                    o = this.Read82_GetNodesResponse(false, false);
                }
                else {
                    // A root element with any other name is a hard error rather than something to
                    // skip, so the exception propagates to the caller of Read83.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached when the reader sits on something other than an element, such as the end
                // of input. The node is reported with the expected qualified name, and o stays
                // null.
                this.UnknownNode(null, "http://www.onvif.org/ver20/ptz/wsdl:GetNodesResponse");
            }
            // A response that contains no PTZNode still returns a non-null GetNodesResponse; only
            // the non-element case above yields null.
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads the GetNodesResponse element and gathers its PTZNode children into an array. With
        /// isNullable true it would honour xsi:nil, and with checkType true it would reject a
        /// foreign xsi:type. Every call in this class passes false for both, so those checks are
        /// idle here, and the same holds for all the other ReadNN methods.
        /// </summary>
        private Ion.Services.Web.OnVif.Ptz.GetNodesResponse Read82_GetNodesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // The test needs both parts to match: a matching type name in a different namespace
            // still throws.
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id3_Item) 
                        || ((object)(xsiType.Namespace) != (object)id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            // Checked after the type test, so a nil element carrying a foreign xsi:type throws
            // rather than returning null.
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Ptz.GetNodesResponse o = new Ion.Services.Web.OnVif.Ptz.GetNodesResponse();
            Ion.Services.Web.OnVif.Common.PTZNode[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes on the response element carry no data. xmlns declarations pass silently,
            // and any other attribute goes to UnknownNode, which reports it through the
            // serializer's unknown-node events but does not stop reading.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Returns from the attribute list to the element itself, because IsEmptyElement and
            // ReadStartElement below are only meaningful on the element node.
            Reader.MoveToElement();
            // A self-closing GetNodesResponse has no end tag, so Skip consumes it and
            // ReadEndElement must not be called. a_0 is still null here, and ShrinkArray with true
            // turns that into a null PTZNode property rather than an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.PTZNode = ((Ion.Services.Web.OnVif.Common.PTZNode[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PTZNode), true)));
                return o;
            }
            // Consumes the start tag. From here until the matching end tag, each loop pass must
            // consume exactly one child node.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // whileIterations0 and readerCount0 let CheckReaderCount detect a loop that no longer
            // advances the reader, which would otherwise spin forever on the same node.
            int readerCount0 = base.ReaderCount;
            // NodeType None means the input ran out before a closing tag, so the loop also stops
            // there instead of waiting for an end element that never comes.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((object)(Reader.LocalName) == (object)id4_PTZNode) 
                                && ((object)(Reader.NamespaceURI) == (object)id2_Item))) {
                        // EnsureArrayIndex returns a_0 unchanged when index ca_0 fits and
                        // otherwise returns a larger copy, so the buffer grows as nodes arrive.
                        // For three PTZNode children ca_0 ends at 3 while a_0 may be longer, and
                        // ShrinkArray later trims it to exactly three.
                        a_0 = ((Ion.Services.Web.OnVif.Common.PTZNode[])(this.EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PTZNode))));
                        // Read81 consumes the whole PTZNode subtree including its end tag, so the
                        // reader is already past it when this pass finishes.
                        a_0[ca_0++] = this.Read81_PTZNode(false, false);
                    }
                    else {
                        // Any other child element, including one named PTZNode but in the
                        // namespace held by id5_Item, is handed to UnknownNode with the expected
                        // name so it is reported and skipped.
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver20/ptz/wsdl:PTZNode");
                    }
                }
                else {
                    // Text and other non-element content between the children is reported the same
                    // way.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver20/ptz/wsdl:PTZNode");
                }
                // Steps over whitespace and comments left after the previous child, so the loop
                // condition sees the next element or the end tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to ca_0 entries; when no PTZNode was present the property is null,
            // not an empty array.
            o.PTZNode = ((Ion.Services.Web.OnVif.Common.PTZNode[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.PTZNode), true)));
            // Consumes the closing GetNodesResponse tag, leaving the reader past the whole
            // response.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one PTZNode: two named attributes plus any extra attributes, then the Name,
        /// SupportedPTZSpaces, MaximumNumberOfPresets, HomeSupported, AuxiliaryCommands and
        /// Extension children. Children may appear in any order because the loop dispatches on
        /// name, not position.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZNode Read81_PTZNode(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // Same optional type check as in Read82, here against the PTZNode type name in the
            // namespace held by id5_Item.
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id4_PTZNode) 
                        || ((object)(xsiType.Namespace) != (object)id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            // The object is created before any attribute is read, so UnknownNode calls below can
            // pass it as the owner of the unexpected node.
            Ion.Services.Web.OnVif.Common.PTZNode o = new Ion.Services.Web.OnVif.Common.PTZNode();
            // a_1 and ca_1 gather AuxiliaryCommands strings, and a_9 and ca_9 gather unmatched
            // attributes; each buffer changes together with its count, and both are trimmed into
            // the object at the end.
            string[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_9 = null;
            int ca_9 = 0;
            // paramsRead marks single-valued members already filled, so only the first occurrence
            // of each is taken. Index 0 is the token attribute, 1 Name, 2 SupportedPTZSpaces, 3
            // MaximumNumberOfPresets, 4 HomeSupported, 6 Extension and 7 FixedHomePosition.
            bool[] paramsRead = new bool[9];
            while (Reader.MoveToNextAttribute()) {
                // The token attribute must carry the namespace held in id3_Item; its raw text is
                // stored with no trimming or conversion.
                if (((paramsRead[0] == false) 
                            && ((object)(Reader.LocalName) == (object)id6_token) 
                            && ((object)(Reader.NamespaceURI) == (object)id3_Item))) {
                    o.token = Reader.Value;
                    paramsRead[0] = true;
                }
                else {
                    // FixedHomePosition is parsed with XmlConvert.ToBoolean, which accepts true,
                    // false, 1 and 0 and throws FormatException on anything else, such as yes.
                    if (((paramsRead[7] == false) 
                                && ((object)(Reader.LocalName) == (object)id7_FixedHomePosition) 
                                && ((object)(Reader.NamespaceURI) == (object)id3_Item))) {
                        o.FixedHomePosition = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                        // FixedHomePositionSpecified distinguishes an attribute that said false
                        // from one that was absent; when the attribute is missing, both stay
                        // false.
                        o.FixedHomePositionSpecified = true;
                        paramsRead[7] = true;
                    }
                    else {
                        // Every other non-xmlns attribute, including a second token or
                        // FixedHomePosition, is kept whole in AnyAttr rather than dropped.
                        // Document.ReadNode builds an XmlAttribute from the reader's current
                        // attribute, and ParseWsdlArrayType lets the base class process it when it
                        // is a WSDL arrayType attribute.
                        if (!this.IsXmlnsAttribute(Reader.Name)) {
                            System.Xml.XmlAttribute attr1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                            this.ParseWsdlArrayType(attr1);
                            a_9 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlAttribute))));
                            a_9[ca_9++] = attr1;
                        }
                    }
                }
            }
            // Assigns the trimmed arrays once attributes are done. a_1 is still null at this
            // point, so AuxiliaryCommands is null until child elements are read.
            o.AuxiliaryCommands = ((string[])(this.ShrinkArray(a_1, ca_1, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing PTZNode only the attributes apply; every child member keeps its
            // default, and the arrays are assigned again before returning.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AuxiliaryCommands = ((string[])(this.ShrinkArray(a_1, ca_1, typeof(string), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            // Enters the child list; the closing PTZNode tag is consumed by ReadEndElement after
            // the loop.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Name takes the text of the first Name element. A second Name fails this test
                    // because paramsRead[1] is already set, and it falls through to UnknownNode.
                    if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id8_Name) 
                                && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                        // ReadElementString returns the text of a simple element and moves past
                        // its end tag; an element that holds child elements makes it throw
                        // XmlException.
                        o.Name = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else {
                        if (((paramsRead[2] == false) 
                                    && ((object)(Reader.LocalName) == (object)id9_SupportedPTZSpaces) 
                                    && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                            // Read75 consumes the whole SupportedPTZSpaces subtree and returns the
                            // filled PTZSpaces.
                            o.SupportedPTZSpaces = this.Read75_PTZSpaces(false, false);
                            paramsRead[2] = true;
                        }
                        else {
                            if (((paramsRead[3] == false) 
                                        && ((object)(Reader.LocalName) == (object)id10_MaximumNumberOfPresets) 
                                        && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                                // XmlConvert.ToInt32 parses the text: 8 gives 8, while 8.5 throws
                                // FormatException and 2147483648 throws OverflowException, and
                                // either exception propagates out of Read83.
                                o.MaximumNumberOfPresets = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                paramsRead[3] = true;
                            }
                            else {
                                if (((paramsRead[4] == false) 
                                            && ((object)(Reader.LocalName) == (object)id11_HomeSupported) 
                                            && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                                    // Same conversion rules as FixedHomePosition: only true,
                                    // false, 1 and 0 are accepted.
                                    o.HomeSupported = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                                    paramsRead[4] = true;
                                }
                                else {
                                    // AuxiliaryCommands has no paramsRead guard because it
                                    // repeats: each occurrence appends one string, so two such
                                    // elements give a two-entry array in document order.
                                    if (((object)(Reader.LocalName) == (object)id12_AuxiliaryCommands) 
                                                && ((object)(Reader.NamespaceURI) == (object)id5_Item)) {
                                        a_1 = ((string[])(this.EnsureArrayIndex(a_1, ca_1, typeof(string))));
                                        a_1[ca_1++] = Reader.ReadElementString();
                                    }
                                    else {
                                        // Only the first Extension is read as a PTZNodeExtension;
                                        // a later one is reported as unknown.
                                        if (((paramsRead[6] == false) 
                                                    && ((object)(Reader.LocalName) == (object)id13_Extension) 
                                                    && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                                            o.Extension = this.Read80_PTZNodeExtension(false, false);
                                            paramsRead[6] = true;
                                        }
                                        else {
                                            // The second argument lists the qualified names
                                            // expected at this position; UnknownNode uses it in
                                            // the unknown-element report while skipping the node.
                                            UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:SupportedPTZSpaces, " +
                                                    "http://www.onvif.org/ver10/schema:MaximumNumberOfPresets, http://www.onvif.org/ver10/sc" +
                                                    "hema:HomeSupported, http://www.onvif.org/ver10/schema:AuxiliaryCommands, http://www." +
                                                    "onvif.org/ver10/schema:Extension");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Non-element content among the PTZNode children is reported with the same
                    // expected-name list.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:SupportedPTZSpaces, " +
                            "http://www.onvif.org/ver10/schema:MaximumNumberOfPresets, http://www.onvif.org/ver10/sc" +
                            "hema:HomeSupported, http://www.onvif.org/ver10/schema:AuxiliaryCommands, http://www." +
                            "onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                // Same advance check as in Read82; a branch that failed to consume its node would
                // otherwise leave the loop on that node forever.
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Final trimming: AnyAttr holds the extra attributes gathered before the children, and
            // AuxiliaryCommands now reflects every repeated element.
            o.AuxiliaryCommands = ((string[])(this.ShrinkArray(a_1, ca_1, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            // Consumes the PTZNode end tag so the loop in Read82 resumes at the next sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a PTZNodeExtension: an optional SupportedPresetTour, an optional nested Extension,
        /// and any other child elements kept verbatim in Any. Unlike PTZNode, it keeps no extra
        /// attributes; they are only reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZNodeExtension Read80_PTZNodeExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id14_PTZNodeExtension) 
                        || ((object)(xsiType.Namespace) != (object)id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZNodeExtension o = new Ion.Services.Web.OnVif.Common.PTZNodeExtension();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            // Index 1 guards SupportedPresetTour and index 2 guards Extension.
            bool[] paramsRead = new bool[3];
            // Non-xmlns attributes are reported and skipped, so none of them reach the returned
            // object.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing element returns with Any set to null, because nothing was collected.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // The first SupportedPresetTour is handed to Read78, which consumes its whole
                    // subtree.
                    if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)id15_SupportedPresetTour) 
                                && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                        o.SupportedPresetTour = this.Read78_PTZPresetTourSupported(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        // The nested Extension is a PTZNodeExtension2, a different type from the
                        // outer one, so it is routed to Read79.
                        if (((paramsRead[2] == false) 
                                    && ((object)(Reader.LocalName) == (object)id13_Extension) 
                                    && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                            o.Extension = this.Read79_PTZNodeExtension2(false, false);
                            paramsRead[2] = true;
                        }
                        else {
                            // Every other element ends up here, including a second
                            // SupportedPresetTour or Extension once their flags are set.
                            // ReadXmlNode(false) copies the element and its subtree into an
                            // XmlElement and moves past it, so unknown extension content is kept
                            // in Any; two extra elements after the known ones give an Any of
                            // length 2.
                            a_2 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                            a_2[ca_2++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                        }
                    }
                }
                else {
                    // Only non-element content reaches UnknownNode here, since every element is
                    // either matched or kept in Any.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SupportedPresetTour, http://www.onvif.org/ver10/schema:Ex" +
                            "tension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Any is null when no extra element was kept, otherwise trimmed to ca_2 entries.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a PTZNodeExtension2, which has no named members: every child element is copied
        /// into Any in document order, non-xmlns attributes are reported, and other content is
        /// reported with an empty expected-name list.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZNodeExtension2 Read79_PTZNodeExtension2(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id16_PTZNodeExtension2) 
                        || ((object)(xsiType.Namespace) != (object)id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZNodeExtension2 o = new Ion.Services.Web.OnVif.Common.PTZNodeExtension2();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Same capture as in Read80, but with no named members to try first, so any
                // element at all is kept.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_3 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement))));
                    a_3[ca_3++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // The expected-name list is empty because no particular element is expected at
                    // this position.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a PTZPresetTourSupported: MaximumNumberOfPresetTours, any number of
        /// PTZPresetTourOperation values, an optional Extension, and extra attributes kept in
        /// AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZPresetTourSupported Read78_PTZPresetTourSupported(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id17_PTZPresetTourSupported) 
                        || ((object)(xsiType.Namespace) != (object)id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZPresetTourSupported o = new Ion.Services.Web.OnVif.Common.PTZPresetTourSupported();
            Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlAttribute[] a_9 = null;
            int ca_9 = 0;
            bool[] paramsRead = new bool[4];
            // Every non-xmlns attribute on this element is kept in AnyAttr, as the unmatched ones
            // on a PTZNode are; there is no named attribute to pick out first.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr2 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr2);
                    a_9 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlAttribute))));
                    a_9[ca_9++] = attr2;
                }
            }
            // Both arrays are set before the empty-element test so a self-closing element still
            // returns with its attributes; PTZPresetTourOperation is null at this point.
            o.PTZPresetTourOperation = ((Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[])(this.ShrinkArray(a_4, ca_4, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.PTZPresetTourOperation = ((Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[])(this.ShrinkArray(a_4, ca_4, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Parsed only once with the same ToInt32 rules as MaximumNumberOfPresets; a
                    // repeat is reported as unknown.
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id18_MaximumNumberOfPresetTours) 
                                && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                        o.MaximumNumberOfPresetTours = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        // Operations repeat and keep document order. Each element's text goes
                        // through Read76, so a Start element followed by a Pause element yields an
                        // array of Start then Pause.
                        if (((object)(Reader.LocalName) == (object)id19_PTZPresetTourOperation) 
                                    && ((object)(Reader.NamespaceURI) == (object)id5_Item)) {
                            a_4 = ((Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[])(this.EnsureArrayIndex(a_4, ca_4, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation))));
                            a_4[ca_4++] = this.Read76_PTZPresetTourOperation(Reader.ReadElementString());
                        }
                        else {
                            // The Extension here is a PTZPresetTourSupportedExtension, read by
                            // Read77; a second one is reported as unknown.
                            if (((paramsRead[2] == false) 
                                        && ((object)(Reader.LocalName) == (object)id13_Extension) 
                                        && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                                o.Extension = this.Read77_Item(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                // Reports an unexpected element with the three names valid at this
                                // position, then the loop continues with the next sibling.
                                UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:MaximumNumberOfPresetTours, http://www.onvif.org/ver1" +
                                        "0/schema:PTZPresetTourOperation, http://www.onvif.org/ver10/schema:Extension");
                            }
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:MaximumNumberOfPresetTours, http://www.onvif.org/ver1" +
                            "0/schema:PTZPresetTourOperation, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // Trims the operation list and the attribute list to their counts; either is null when
            // nothing was collected.
            o.PTZPresetTourOperation = ((Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[])(this.ShrinkArray(a_4, ca_4, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a PTZPresetTourSupportedExtension, which, like PTZNodeExtension2, keeps every
        /// child element verbatim in Any and only reports attributes and non-element content.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension Read77_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id20_Item) 
                        || ((object)(xsiType.Namespace) != (object)id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension o = new Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension();
            System.Xml.XmlElement[] a_5 = null;
            int ca_5 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each element is copied with its subtree, so nothing inside this extension is
                    // lost or interpreted.
                    a_5 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlElement))));
                    a_5[ca_5++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps the text of a PTZPresetTourOperation element to the enum. The switch compares the
        /// string as given, with no trimming or case folding, so start or a padded Start does not
        /// match.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZPresetTourOperation Read76_PTZPresetTourOperation(string s) {
            switch (s) {
                case "Start":
                    return Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Start;
                case "Stop":
                    return Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Stop;
                case "Pause":
                    return Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Pause;
                case "Extended":
                    return Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Extended;
                // Any other text raises the exception built by CreateUnknownConstantException,
                // which carries the value and the enum type; it propagates out of the whole read.
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation));
            }
        }
        
        /// <summary>
        /// Reads a PTZSpaces: eight repeatable lists of space descriptions, an optional Extension,
        /// and extra attributes in AnyAttr. The three pan/tilt position, translation and velocity
        /// lists hold Space2DDescription entries read by Read72, while the zoom lists and both
        /// speed lists hold Space1DDescription entries read by Read73.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZSpaces Read75_PTZSpaces(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id21_PTZSpaces) 
                        || ((object)(xsiType.Namespace) != (object)id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZSpaces o = new Ion.Services.Web.OnVif.Common.PTZSpaces();
            // Each list has its own buffer and count: a_6 absolute pan/tilt, a_7 absolute zoom,
            // a_24 relative pan/tilt, a_25 relative zoom, a_26 continuous pan/tilt, a_27
            // continuous zoom, a_28 pan/tilt speed and a_29 zoom speed, with a_9 for extra
            // attributes. Pairing a buffer with the wrong count would truncate or pad a list.
            Ion.Services.Web.OnVif.Common.Space2DDescription[] a_6 = null;
            int ca_6 = 0;
            Ion.Services.Web.OnVif.Common.Space1DDescription[] a_7 = null;
            int ca_7 = 0;
            Ion.Services.Web.OnVif.Common.Space2DDescription[] a_24 = null;
            int ca_24 = 0;
            Ion.Services.Web.OnVif.Common.Space1DDescription[] a_25 = null;
            int ca_25 = 0;
            Ion.Services.Web.OnVif.Common.Space2DDescription[] a_26 = null;
            int ca_26 = 0;
            Ion.Services.Web.OnVif.Common.Space1DDescription[] a_27 = null;
            int ca_27 = 0;
            Ion.Services.Web.OnVif.Common.Space1DDescription[] a_28 = null;
            int ca_28 = 0;
            Ion.Services.Web.OnVif.Common.Space1DDescription[] a_29 = null;
            int ca_29 = 0;
            System.Xml.XmlAttribute[] a_9 = null;
            int ca_9 = 0;
            // Only index 8, for Extension, is ever set; the lists need no guard because they
            // repeat.
            bool[] paramsRead = new bool[10];
            // All non-xmlns attributes become AnyAttr entries.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr3 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr3);
                    a_9 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlAttribute))));
                    a_9[ca_9++] = attr3;
                }
            }
            // Assigning every list here means a self-closing PTZSpaces still returns its
            // attributes, with every list null.
            o.AbsolutePanTiltPositionSpace = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.ShrinkArray(a_6, ca_6, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true)));
            o.AbsoluteZoomPositionSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_7, ca_7, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
            o.RelativePanTiltTranslationSpace = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.ShrinkArray(a_24, ca_24, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true)));
            o.RelativeZoomTranslationSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_25, ca_25, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
            o.ContinuousPanTiltVelocitySpace = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.ShrinkArray(a_26, ca_26, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true)));
            o.ContinuousZoomVelocitySpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_27, ca_27, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
            o.PanTiltSpeedSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_28, ca_28, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
            o.ZoomSpeedSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_29, ca_29, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AbsolutePanTiltPositionSpace = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.ShrinkArray(a_6, ca_6, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true)));
                o.AbsoluteZoomPositionSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_7, ca_7, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
                o.RelativePanTiltTranslationSpace = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.ShrinkArray(a_24, ca_24, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true)));
                o.RelativeZoomTranslationSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_25, ca_25, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
                o.ContinuousPanTiltVelocitySpace = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.ShrinkArray(a_26, ca_26, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true)));
                o.ContinuousZoomVelocitySpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_27, ca_27, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
                o.PanTiltSpeedSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_28, ca_28, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
                o.ZoomSpeedSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_29, ca_29, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // The eight list branches differ only in the name tested, the buffer used and
                    // the reader called; since the names are distinct, the order of the tests does
                    // not change the result.
                    if (((object)(Reader.LocalName) == (object)id22_AbsolutePanTiltPositionSpace) 
                                && ((object)(Reader.NamespaceURI) == (object)id5_Item)) {
                        a_6 = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.EnsureArrayIndex(a_6, ca_6, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription))));
                        a_6[ca_6++] = this.Read72_Space2DDescription(false, false);
                    }
                    else {
                        if (((object)(Reader.LocalName) == (object)id23_AbsoluteZoomPositionSpace) 
                                    && ((object)(Reader.NamespaceURI) == (object)id5_Item)) {
                            a_7 = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.EnsureArrayIndex(a_7, ca_7, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription))));
                            a_7[ca_7++] = this.Read73_Space1DDescription(false, false);
                        }
                        else {
                            // id24_Item is the RelativePanTiltTranslationSpace name.
                            if (((object)(Reader.LocalName) == (object)id24_Item) 
                                        && ((object)(Reader.NamespaceURI) == (object)id5_Item)) {
                                a_24 = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.EnsureArrayIndex(a_24, ca_24, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription))));
                                a_24[ca_24++] = this.Read72_Space2DDescription(false, false);
                            }
                            else {
                                if (((object)(Reader.LocalName) == (object)id25_RelativeZoomTranslationSpace) 
                                            && ((object)(Reader.NamespaceURI) == (object)id5_Item)) {
                                    a_25 = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.EnsureArrayIndex(a_25, ca_25, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription))));
                                    a_25[ca_25++] = this.Read73_Space1DDescription(false, false);
                                }
                                else {
                                    if (((object)(Reader.LocalName) == (object)id26_ContinuousPanTiltVelocitySpace) 
                                                && ((object)(Reader.NamespaceURI) == (object)id5_Item)) {
                                        a_26 = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.EnsureArrayIndex(a_26, ca_26, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription))));
                                        a_26[ca_26++] = this.Read72_Space2DDescription(false, false);
                                    }
                                    else {
                                        if (((object)(Reader.LocalName) == (object)id27_ContinuousZoomVelocitySpace) 
                                                    && ((object)(Reader.NamespaceURI) == (object)id5_Item)) {
                                            a_27 = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.EnsureArrayIndex(a_27, ca_27, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription))));
                                            a_27[ca_27++] = this.Read73_Space1DDescription(false, false);
                                        }
                                        else {
                                            // PanTiltSpeedSpace is read as a one-dimensional
                                            // description even though it covers pan and tilt, so
                                            // it goes through Read73 and has no YRange.
                                            if (((object)(Reader.LocalName) == (object)id28_PanTiltSpeedSpace) 
                                                        && ((object)(Reader.NamespaceURI) == (object)id5_Item)) {
                                                a_28 = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.EnsureArrayIndex(a_28, ca_28, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription))));
                                                a_28[ca_28++] = this.Read73_Space1DDescription(false, false);
                                            }
                                            else {
                                                if (((object)(Reader.LocalName) == (object)id29_ZoomSpeedSpace) 
                                                            && ((object)(Reader.NamespaceURI) == (object)id5_Item)) {
                                                    a_29 = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.EnsureArrayIndex(a_29, ca_29, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription))));
                                                    a_29[ca_29++] = this.Read73_Space1DDescription(false, false);
                                                }
                                                else {
                                                    // A second Extension is not captured anywhere; it
                                                    // falls through to UnknownNode.
                                                    if (((paramsRead[8] == false) 
                                                                && ((object)(Reader.LocalName) == (object)id13_Extension) 
                                                                && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                                                        o.Extension = this.Read74_PTZSpacesExtension(false, false);
                                                        paramsRead[8] = true;
                                                    }
                                                    else {
                                                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:AbsolutePanTiltPositionSpace, http://www.onvif.org/ve" +
                                                                "r10/schema:AbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:RelativePan" +
                                                                "TiltTranslationSpace, http://www.onvif.org/ver10/schema:RelativeZoomTranslationSpa" +
                                                                "ce, http://www.onvif.org/ver10/schema:ContinuousPanTiltVelocitySpace, http://www." +
                                                                "onvif.org/ver10/schema:ContinuousZoomVelocitySpace, http://www.onvif.org/ver10/sch" +
                                                                "ema:PanTiltSpeedSpace, http://www.onvif.org/ver10/schema:ZoomSpeedSpace, http://ww" +
                                                                "w.onvif.org/ver10/schema:Extension");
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
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:AbsolutePanTiltPositionSpace, http://www.onvif.org/ver10/schema:" +
                            "AbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:RelativePanTiltTransla" +
                            "tionSpace, http://www.onvif.org/ver10/schema:RelativeZoomTranslationSpace, http://w" +
                            "ww.onvif.org/ver10/schema:ContinuousPanTiltVelocitySpace, http://www.onvif.org/ver1" +
                            "0/schema:ContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:PanTiltSpe" +
                            "edSpace, http://www.onvif.org/ver10/schema:ZoomSpeedSpace, http://www.onvif.org/ve" +
                            "r10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // Each list is null when absent or trimmed to its count; two
            // AbsolutePanTiltPositionSpace elements give a two-entry array even when other space
            // elements come between them.
            o.AbsolutePanTiltPositionSpace = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.ShrinkArray(a_6, ca_6, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true)));
            o.AbsoluteZoomPositionSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_7, ca_7, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
            o.RelativePanTiltTranslationSpace = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.ShrinkArray(a_24, ca_24, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true)));
            o.RelativeZoomTranslationSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_25, ca_25, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
            o.ContinuousPanTiltVelocitySpace = ((Ion.Services.Web.OnVif.Common.Space2DDescription[])(this.ShrinkArray(a_26, ca_26, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true)));
            o.ContinuousZoomVelocitySpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_27, ca_27, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
            o.PanTiltSpeedSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_28, ca_28, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
            o.ZoomSpeedSpace = ((Ion.Services.Web.OnVif.Common.Space1DDescription[])(this.ShrinkArray(a_29, ca_29, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true)));
            // Consumes the PTZSpaces end tag so Read81 continues with the next PTZNode child.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a PTZSpacesExtension: every child element is kept verbatim in Any, while non-xmlns
        /// attributes and non-element content are only reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.PTZSpacesExtension Read74_PTZSpacesExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id30_PTZSpacesExtension) 
                        || ((object)(xsiType.Namespace) != (object)id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.PTZSpacesExtension o = new Ion.Services.Web.OnVif.Common.PTZSpacesExtension();
            System.Xml.XmlElement[] a_10 = null;
            int ca_10 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_10, ca_10, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_10 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_10, ca_10, typeof(System.Xml.XmlElement))));
                    a_10[ca_10++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_10, ca_10, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Space1DDescription: a URI and one XRange. It has no array members, so a
        /// self-closing element simply returns an object with URI and XRange left at their
        /// defaults.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Space1DDescription Read73_Space1DDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id31_Space1DDescription) 
                        || ((object)(xsiType.Namespace) != (object)id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Space1DDescription o = new Ion.Services.Web.OnVif.Common.Space1DDescription();
            // Index 0 guards URI and index 1 guards XRange; repeats of either are reported as
            // unknown.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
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
            int whileIterations8 = 0;
            int readerCount8 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id32_URI) 
                                && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                        // CollapseWhitespace normalizes the whitespace in the URI text, so spaces
                        // or line breaks around it from pretty-printed XML do not reach the value.
                        o.URI = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)id33_XRange) 
                                    && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                            // Read71 consumes the XRange element together with its Min and Max.
                            o.XRange = this.Read71_FloatRange(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            // A YRange here does not belong to a one-dimensional description and
                            // is reported as unknown like any other stray element.
                            UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a FloatRange from Min and Max child elements, each taken once. The code does not
        /// compare them, so a Max below Min is returned as given, and a missing one keeps its
        /// default.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FloatRange Read71_FloatRange(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id34_FloatRange) 
                        || ((object)(xsiType.Namespace) != (object)id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.FloatRange o = new Ion.Services.Web.OnVif.Common.FloatRange();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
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
            int whileIterations9 = 0;
            int readerCount9 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id35_Min) 
                                && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                        // XmlConvert.ToSingle parses with invariant rules: -1 gives -1 and 0.5
                        // gives 0.5, INF and NaN are accepted, and a comma decimal such as 0,5
                        // throws FormatException.
                        o.Min = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)id36_Max) 
                                    && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                            // Same parsing rules as Min; a second Max is reported as unknown
                            // rather than overwriting the first.
                            o.Max = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            // Any element other than the first Min and first Max is reported and
                            // skipped.
                            UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Space2DDescription: a URI plus XRange and YRange, each range read by Read71.
        /// Index 0 guards URI, 1 XRange and 2 YRange, so only the first of each is kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Space2DDescription Read72_Space2DDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)id37_Space2DDescription) 
                        || ((object)(xsiType.Namespace) != (object)id5_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Space2DDescription o = new Ion.Services.Web.OnVif.Common.Space2DDescription();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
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
            int whileIterations10 = 0;
            int readerCount10 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)id32_URI) 
                                && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                        // Same whitespace handling for the URI as in Read73.
                        o.URI = this.CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)id33_XRange) 
                                    && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                            o.XRange = this.Read71_FloatRange(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            if (((paramsRead[2] == false) 
                                        && ((object)(Reader.LocalName) == (object)id38_YRange) 
                                        && ((object)(Reader.NamespaceURI) == (object)id5_Item))) {
                                // YRange uses the same FloatRange reader as XRange; only the
                                // property it fills differs.
                                o.YRange = this.Read71_FloatRange(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                // Reports any element other than the first URI, XRange and YRange,
                                // then reading continues with the next sibling.
                                UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http:/" +
                                        "/www.onvif.org/ver10/schema:YRange");
                            }
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http:/" +
                            "/www.onvif.org/ver10/schema:YRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No type callbacks are registered; every type is read through direct calls among the
        /// ReadNN methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Atomizes every name the Read methods compare against. NameTable.Add returns the instance
        /// already stored for an equal string, so these fields are the same objects the reader
        /// reports as LocalName and NamespaceURI, which is what makes the reference comparisons
        /// correct. It must run on the same reader that the Read methods consume.
        /// </summary>
        protected override void InitIDs() {
            this.id24_Item = Reader.NameTable.Add("RelativePanTiltTranslationSpace");
            this.id15_SupportedPresetTour = Reader.NameTable.Add("SupportedPresetTour");
            this.id3_Item = Reader.NameTable.Add("");
            this.id7_FixedHomePosition = Reader.NameTable.Add("FixedHomePosition");
            this.id32_URI = Reader.NameTable.Add("URI");
            this.id6_token = Reader.NameTable.Add("token");
            this.id11_HomeSupported = Reader.NameTable.Add("HomeSupported");
            this.id27_ContinuousZoomVelocitySpace = Reader.NameTable.Add("ContinuousZoomVelocitySpace");
            this.id16_PTZNodeExtension2 = Reader.NameTable.Add("PTZNodeExtension2");
            this.id13_Extension = Reader.NameTable.Add("Extension");
            this.id10_MaximumNumberOfPresets = Reader.NameTable.Add("MaximumNumberOfPresets");
            this.id29_ZoomSpeedSpace = Reader.NameTable.Add("ZoomSpeedSpace");
            this.id34_FloatRange = Reader.NameTable.Add("FloatRange");
            this.id14_PTZNodeExtension = Reader.NameTable.Add("PTZNodeExtension");
            this.id26_ContinuousPanTiltVelocitySpace = Reader.NameTable.Add("ContinuousPanTiltVelocitySpace");
            this.id38_YRange = Reader.NameTable.Add("YRange");
            this.id30_PTZSpacesExtension = Reader.NameTable.Add("PTZSpacesExtension");
            this.id8_Name = Reader.NameTable.Add("Name");
            this.id17_PTZPresetTourSupported = Reader.NameTable.Add("PTZPresetTourSupported");
            this.id19_PTZPresetTourOperation = Reader.NameTable.Add("PTZPresetTourOperation");
            this.id33_XRange = Reader.NameTable.Add("XRange");
            this.id31_Space1DDescription = Reader.NameTable.Add("Space1DDescription");
            this.id21_PTZSpaces = Reader.NameTable.Add("PTZSpaces");
            this.id18_MaximumNumberOfPresetTours = Reader.NameTable.Add("MaximumNumberOfPresetTours");
            // Namespace for the response wrapper and the PTZNode element, kept apart from the one
            // stored in id5_Item below.
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/ptz/wsdl");
            this.id22_AbsolutePanTiltPositionSpace = Reader.NameTable.Add("AbsolutePanTiltPositionSpace");
            this.id12_AuxiliaryCommands = Reader.NameTable.Add("AuxiliaryCommands");
            this.id4_PTZNode = Reader.NameTable.Add("PTZNode");
            this.id23_AbsoluteZoomPositionSpace = Reader.NameTable.Add("AbsoluteZoomPositionSpace");
            this.id5_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id1_GetNodesResponse = Reader.NameTable.Add("GetNodesResponse");
            this.id28_PanTiltSpeedSpace = Reader.NameTable.Add("PanTiltSpeedSpace");
            // id20_Item holds the PTZPresetTourSupportedExtension type name checked in Read77.
            this.id20_Item = Reader.NameTable.Add("PTZPresetTourSupportedExtension");
            this.id37_Space2DDescription = Reader.NameTable.Add("Space2DDescription");
            this.id35_Min = Reader.NameTable.Add("Min");
            this.id9_SupportedPTZSpaces = Reader.NameTable.Add("SupportedPTZSpaces");
            this.id25_RelativeZoomTranslationSpace = Reader.NameTable.Add("RelativeZoomTranslationSpace");
            this.id36_Max = Reader.NameTable.Add("Max");
        }
    }
}
