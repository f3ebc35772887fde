/*
 * Reads an XML SetRecordingJobConfiguration request into an
 * Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration object, and connects that reader
 * and a matching writer to the XmlSerializer framework. Reading enters at
 * Read9_SetRecordingJobConfiguration and goes down through one Read method per nested type: the
 * job configuration, its sources, each source's token reference, its tracks and the two extension
 * types. All Read methods share the base class's XmlReader and the atomized names that InitIDs
 * stores in the id fields. Those fields must be filled before any Read method runs, because every
 * name is matched by reference. SetRecordingJobConfigurationSerializer and XmlSerializerContract
 * make the reader and writer available by type, for this single request type only.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.SetRecordingJobConfiguration {
    
    /// <summary>
    /// Builds the object graph from the top down, one element at a time. Each Read method expects
    /// the reader on its element's start tag and leaves it just past that element, either through
    /// Skip for a self-closing tag or through ReadEndElement. This lets the calling method's loop
    /// go straight on to the next sibling.
    /// </summary>
    public class XmlSerializationReaderSetRecordingJobConfiguration : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the string instance that InitIDs got back from the reader's
        /// NameTable. The Read methods compare LocalName, NamespaceURI and xsi:type parts to these
        /// fields with object.ReferenceEquals. That works only because the reader reports atomized
        /// strings from that same table.
        /// </summary>
        private string id8_RecordingToken;
        
        private string id13_Item;
        
        private string id17_Tracks;
        
        private string id9_Mode;
        
        private string id1_SetRecordingJobConfiguration;
        
        private string id10_Priority;
        
        private string id23_Type;
        
        private string id24_Token;
        
        private string id6_RecordingJobConfiguration;
        
        private string id4_JobToken;
        
        private string id11_Source;
        
        /// <summary>
        /// Holds the recording WSDL namespace. The request element and its JobToken and
        /// JobConfiguration children must be in it, and a root xsi:type is checked against it.
        /// </summary>
        private string id2_Item;
        
        private string id12_Extension;
        
        private string id21_Destination;
        
        private string id19_RecordingJobTrack;
        
        /// <summary>
        /// Holds the ONVIF schema namespace. Every element below JobConfiguration is matched
        /// against it, and so are the xsi:type values of all nested types.
        /// </summary>
        private string id7_Item;
        
        private string id14_RecordingJobSource;
        
        private string id15_SourceToken;
        
        private string id22_SourceReference;
        
        private string id18_RecordingJobSourceExtension;
        
        /// <summary>
        /// Compared in two places: as the xsi:type name accepted for the request element, and as
        /// the namespace required for the Type attribute of a SourceReference.
        /// </summary>
        private string id3_Item;
        
        private string id16_AutoCreateReceiver;
        
        private string id20_SourceTag;
        
        private string id5_JobConfiguration;
        
        /// <summary>
        /// Entry point that Deserialize calls. MoveToContent skips the declaration, comments and
        /// whitespace, so the test sees the first real node. A root element with the expected local
        /// name and recording namespace is read. An element with any other name or namespace
        /// throws.
        /// </summary>
        public object Read9_SetRecordingJobConfiguration() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object.ReferenceEquals(this.Reader.LocalName, this.id1_SetRecordingJobConfiguration) 
                            && object.ReferenceEquals(this.Reader.NamespaceURI, this.id2_Item)) 
                            == true)) {
                    // isNullable false means an xsi:nil on the root is never consulted. checkType
                    // true makes a non-matching xsi:type throw.
                    o = this.Read8_SetRecordingJobConfiguration(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached when the first content node is not an element, for example at the end of
                // input. UnknownNode reports it, o stays null, and null is returned to the caller.
                this.UnknownNode(null, "http://www.onvif.org/ver10/recording/wsdl:SetRecordingJobConfiguration");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds the request object from its JobToken and JobConfiguration children. When
        /// checkType is true and an xsi:type is present, it must equal id3_Item in the recording
        /// namespace, or CreateUnknownTypeException is thrown. With isNullable false, the null test
        /// is skipped and an object is always created.
        /// </summary>
        Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration Read8_SetRecordingJobConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id3_Item) 
                            && object.ReferenceEquals(xsiType.Namespace, this.id2_Item)) 
                            != true))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration o;
            o = new Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration();
            // paramsRead[0] marks JobToken as read and paramsRead[1] marks JobConfiguration. A
            // second occurrence of either fails its test and goes to UnknownNode, so the first
            // value is the one kept.
            bool[] paramsRead = new bool[2];
            // The request element keeps no attributes of its own. Every attribute other than an
            // xmlns declaration is passed to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Moves the reader back from the last attribute to the element, so that IsEmptyElement
            // and ReadStartElement act on the element itself.
            this.Reader.MoveToElement();
            // A self-closing request element has no children. Skip moves past it, and the object
            // is returned with JobToken and JobConfiguration never assigned.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // whileIterations0 and readerCount0 feed CheckReaderCount, which fails if a pass
            // leaves the reader where it was. Without it, a branch that consumed no node could
            // loop forever.
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            // Children are accepted in any order. The loop stops at the request's closing tag, or
            // at NodeType None when input runs out.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id4_JobToken) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id2_Item)))) {
                        // ReadElementString returns the text content and moves past the end tag.
                        // It throws if the element contains child elements.
                        o.JobToken = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id5_JobConfiguration) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id2_Item)))) {
                        // The child is read as a RecordingJobConfiguration. Its own xsi:type, if
                        // present, is checked against the schema namespace, not the recording
                        // namespace.
                        o.JobConfiguration = this.Read7_RecordingJobConfiguration(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:JobToken, http://www.onvif.org/ver10/recording/wsd" +
                                "l:JobConfiguration");
                    }
                }
                else {
                    // Non-element content left between children, such as text, is also handed to
                    // UnknownNode with the two expected names.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:JobToken, http://www.onvif.org/ver10/recording/wsd" +
                            "l:JobConfiguration");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the request's closing tag, so Read9_SetRecordingJobConfiguration returns
            // with the reader past the whole element.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a RecordingJobConfiguration. RecordingToken, Mode and Priority are single values,
        /// Source may repeat and is collected into an array, and Extension is read once. Unlike the
        /// request element, this element keeps every attribute that is not an xmlns declaration:
        /// each is turned into an XmlAttribute through Document.ReadNode and stored in AnyAttr.
        /// </summary>
        Ion.Services.Web.OnVif.Common.RecordingJobConfiguration Read7_RecordingJobConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id6_RecordingJobConfiguration) 
                            && object.ReferenceEquals(xsiType.Namespace, this.id7_Item)) 
                            != true))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.RecordingJobConfiguration();
            // c_select is a growing buffer for Source entries, and c_selectLength is its used
            // count. EnsureArrayIndex enlarges the buffer when it is full, and ShrinkArray trims
            // it to the count when it is assigned. For three Source children, c_selectLength ends
            // at 3 and o.Source gets exactly three entries.
            Ion.Services.Web.OnVif.Common.RecordingJobSource[] c_select = null;
            int c_selectLength = 0;
            System.Xml.XmlAttribute[] anyAttribute_array = null;
            int anyAttribute_arrayLength = 0;
            // Slots 0, 1, 2 and 4 are set once RecordingToken, Mode, Priority and Extension have
            // been read. Source has no flag because it may repeat.
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Document.ReadNode builds an XmlAttribute from the reader's current
                    // attribute. The captured value therefore survives after the reader moves on.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    anyAttribute_array = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute))));
                    anyAttribute_array[anyAttribute_arrayLength++] = attr;
                }
            }
            // Assigns both arrays as they stand after the attributes. The self-closing branch
            // below then returns with AnyAttr filled and no Source entries collected.
            o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.ShrinkArray(c_select, c_selectLength, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing configuration element keeps its attributes but has no children to
            // read.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.ShrinkArray(c_select, c_selectLength, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            // Moves past whitespace and comments after the start tag, so the loop test sees the
            // first child element or the closing tag.
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id8_RecordingToken) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item)))) {
                        // Only the first RecordingToken child is stored. paramsRead[0] turns any
                        // later one away to UnknownNode.
                        o.RecordingToken = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id9_Mode) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item)))) {
                        o.Mode = this.Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id10_Priority) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item)))) {
                        // XmlConvert.ToInt32 parses the text as an xs:int. For example, "5" gives
                        // 5, while "high" or a value beyond Int32.MaxValue throws and ends the
                        // whole read.
                        o.Priority = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if ((object.ReferenceEquals(this.Reader.LocalName, this.id11_Source) 
                                && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item))) {
                        c_select = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.EnsureArrayIndex(c_select, c_selectLength, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource))));
                        c_select[c_selectLength++] = this.Read5_RecordingJobSource(false, true);
                    }
                    else if (((paramsRead[4] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id12_Extension) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item)))) {
                        // Read6_Item returns a RecordingJobConfigurationExtension that holds the
                        // extension's raw child elements.
                        o.Extension = this.Read6_Item(false, true);
                        paramsRead[4] = true;
                    }
                    else {
                        // Unmatched elements, including a repeated RecordingToken, Mode, Priority
                        // or Extension, are passed to UnknownNode with the list of expected names.
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Mode, h" +
                                "ttp://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Sour" +
                                "ce, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Mode, h" +
                            "ttp://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Sour" +
                            "ce, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The final assignment happens after the last child has been read, so o.Source holds
            // every collected source, trimmed to c_selectLength entries.
            o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.ShrinkArray(c_select, c_selectLength, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a RecordingJobConfigurationExtension as an open container. Every child element,
        /// whatever its name or namespace, is kept as an XmlElement in Any. Attributes are not
        /// kept: any that is not an xmlns declaration goes to UnknownNode.
        /// </summary>
        Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension Read6_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id13_Item) 
                            && object.ReferenceEquals(xsiType.Namespace, this.id7_Item)) 
                            != true))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension();
            System.Xml.XmlElement[] c_select = null;
            int c_selectLength = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                // A self-closing extension has no children, so Any is assigned from a buffer with
                // nothing collected.
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(c_select, c_selectLength, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    c_select = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(c_select, c_selectLength, typeof(System.Xml.XmlElement))));
                    // ReadXmlNode(false) reads the current element's whole subtree into an
                    // XmlElement and leaves the reader after it. That advance is what moves the
                    // loop on to the next child.
                    c_select[c_selectLength++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text or other non-element content goes to UnknownNode with an empty list of
                    // expected names.
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(c_select, c_selectLength, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a RecordingJobSource. SourceToken is read as a SourceReference,
        /// AutoCreateReceiver as a boolean, any number of Tracks children into an array, and one
        /// Extension. Attributes are captured into AnyAttr in the same way as in
        /// Read7_RecordingJobConfiguration.
        /// </summary>
        Ion.Services.Web.OnVif.Common.RecordingJobSource Read5_RecordingJobSource(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id14_RecordingJobSource) 
                            && object.ReferenceEquals(xsiType.Namespace, this.id7_Item)) 
                            != true))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobSource o;
            o = new Ion.Services.Web.OnVif.Common.RecordingJobSource();
            Ion.Services.Web.OnVif.Common.RecordingJobTrack[] c_select = null;
            int c_selectLength = 0;
            System.Xml.XmlAttribute[] anyAttribute_array = null;
            int anyAttribute_arrayLength = 0;
            // Slots 0, 1 and 3 mark SourceToken, AutoCreateReceiver and Extension as read. Tracks
            // repeats freely and has no flag.
            bool[] paramsRead = new bool[5];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    anyAttribute_array = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute))));
                    anyAttribute_array[anyAttribute_arrayLength++] = attr;
                }
            }
            o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.ShrinkArray(c_select, c_selectLength, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.ShrinkArray(c_select, c_selectLength, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id15_SourceToken) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item)))) {
                        // The SourceToken element is parsed as a full SourceReference object, not
                        // as plain text, so it can carry a Type attribute and extra content.
                        o.SourceToken = this.Read2_SourceReference(false, true);
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id16_AutoCreateReceiver) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item)))) {
                        // AutoCreateReceiverSpecified is set only when this element appears;
                        // otherwise neither it nor AutoCreateReceiver is assigned here.
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0, and throws on any
                        // other text.
                        o.AutoCreateReceiverSpecified = true;
                        o.AutoCreateReceiver = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((object.ReferenceEquals(this.Reader.LocalName, this.id17_Tracks) 
                                && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item))) {
                        // Each Tracks child appends a RecordingJobTrack. For example, two Tracks
                        // elements leave c_selectLength at 2 and o.Tracks with two entries.
                        c_select = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.EnsureArrayIndex(c_select, c_selectLength, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack))));
                        c_select[c_selectLength++] = this.Read3_RecordingJobTrack(false, true);
                    }
                    else if (((paramsRead[3] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id12_Extension) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item)))) {
                        // The source's Extension shares the local name id12_Extension with the
                        // configuration's Extension, but is read here as a
                        // RecordingJobSourceExtension.
                        o.Extension = this.Read4_RecordingJobSourceExtension(false, true);
                        paramsRead[3] = true;
                    }
                    else {
                        // A repeated SourceToken, AutoCreateReceiver or Extension fails its
                        // paramsRead test and ends up here, as does any other element.
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:AutoCrea" +
                                "teReceiver, http://www.onvif.org/ver10/schema:Tracks, http://www.onvif.org/ver10/" +
                                "schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:AutoCrea" +
                            "teReceiver, http://www.onvif.org/ver10/schema:Tracks, http://www.onvif.org/ver10/" +
                            "schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Tracks and AnyAttr are assigned again once the loop ends, so they include every
            // track collected from the children.
            o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.ShrinkArray(c_select, c_selectLength, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Uses the same open-container pattern as Read6_Item, for a RecordingJobSourceExtension.
        /// All child elements go to Any as XmlElement values. Attributes that are not xmlns
        /// declarations, and any non-element content, go to UnknownNode.
        /// </summary>
        Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension Read4_RecordingJobSourceExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id18_RecordingJobSourceExtension) 
                            && object.ReferenceEquals(xsiType.Namespace, this.id7_Item)) 
                            != true))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o;
            o = new Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension();
            System.Xml.XmlElement[] c_select = null;
            int c_selectLength = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // A self-closing source extension returns with Any assigned from a buffer with nothing
            // collected.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(c_select, c_selectLength, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    c_select = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(c_select, c_selectLength, typeof(System.Xml.XmlElement))));
                    c_select[c_selectLength++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(c_select, c_selectLength, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a RecordingJobTrack with SourceTag and Destination as text. Every other child
        /// element is kept in Any and every attribute that is not an xmlns declaration in AnyAttr,
        /// so unrecognized content is carried along rather than reported.
        /// </summary>
        Ion.Services.Web.OnVif.Common.RecordingJobTrack Read3_RecordingJobTrack(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id19_RecordingJobTrack) 
                            && object.ReferenceEquals(xsiType.Namespace, this.id7_Item)) 
                            != true))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobTrack o;
            o = new Ion.Services.Web.OnVif.Common.RecordingJobTrack();
            System.Xml.XmlElement[] any_array = null;
            int any_arrayLength = 0;
            System.Xml.XmlAttribute[] anyAttribute_array = null;
            int anyAttribute_arrayLength = 0;
            // Slot 0 marks SourceTag as read and slot 1 marks Destination.
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    anyAttribute_array = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute))));
                    anyAttribute_array[anyAttribute_arrayLength++] = attr;
                }
            }
            // Both arrays are assigned right after the attributes. At this point Any has nothing
            // collected, which is also what a self-closing track returns.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any_array, any_arrayLength, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any_array, any_arrayLength, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id20_SourceTag) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item)))) {
                        // The first SourceTag child sets the property. A second one fails the
                        // paramsRead test and is collected into Any further down.
                        o.SourceTag = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id21_Destination) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item)))) {
                        o.Destination = this.Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else {
                        // Any element that is not a first SourceTag or Destination lands in
                        // any_array instead of UnknownNode. For children SourceTag, Foo,
                        // SourceTag, the first sets o.SourceTag, and Any ends with Foo and the
                        // second SourceTag.
                        any_array = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(any_array, any_arrayLength, typeof(System.Xml.XmlElement))));
                        any_array[any_arrayLength++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Only non-element content reaches UnknownNode in this method.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:SourceTag, http://www.onvif.org/ver10/schema:Destinat" +
                            "ion");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // Assigned after the loop so that Any and AnyAttr hold everything gathered, trimmed to
            // their counts.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any_array, any_arrayLength, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a SourceReference. Its known members are the Type attribute and the Token
        /// element. Other attributes and elements go to AnyAttr and Any, as in
        /// Read3_RecordingJobTrack.
        /// </summary>
        Ion.Services.Web.OnVif.Common.SourceReference Read2_SourceReference(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object.ReferenceEquals(xsiType.Name, this.id22_SourceReference) 
                            && object.ReferenceEquals(xsiType.Namespace, this.id7_Item)) 
                            != true))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SourceReference o;
            o = new Ion.Services.Web.OnVif.Common.SourceReference();
            System.Xml.XmlElement[] any_array = null;
            int any_arrayLength = 0;
            System.Xml.XmlAttribute[] anyAttribute_array = null;
            int anyAttribute_arrayLength = 0;
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                // Type is recognized by local name id23_Type together with the namespace held in
                // id3_Item. Any other attribute that is not an xmlns declaration is captured into
                // AnyAttr.
                if (((paramsRead[2] == false) 
                            && (object.ReferenceEquals(this.Reader.LocalName, this.id23_Type) 
                                && object.ReferenceEquals(this.Reader.NamespaceURI, this.id3_Item)))) {
                    // CollapseWhitespace normalizes the raw attribute text before it is stored in
                    // Type.
                    o.Type = this.CollapseWhitespace(this.Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    anyAttribute_array = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute))));
                    anyAttribute_array[anyAttribute_arrayLength++] = attr;
                }
            }
            // Both arrays are assigned after the attributes, so a self-closing SourceReference
            // returns with its captured attributes and no elements in Any.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any_array, any_arrayLength, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any_array, any_arrayLength, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id24_Token) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id7_Item)))) {
                        // Token is taken from the first Token child. Later children, including a
                        // repeated Token, go to any_array.
                        o.Token = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        any_array = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(any_array, any_arrayLength, typeof(System.Xml.XmlElement))));
                        any_array[any_arrayLength++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content is reported with Token as the one expected name.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Token");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(anyAttribute_array, anyAttribute_arrayLength, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(any_array, any_arrayLength, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered; every type in this reader is read by its own Read method
        /// directly.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every element, type and namespace name used by the Read methods to the reader's
        /// NameTable and keeps the returned instances. Add returns the existing instance for a
        /// string that is already present. The fields are therefore the same objects the reader
        /// reports for LocalName and NamespaceURI, which the ReferenceEquals tests depend on. The
        /// base reader runs this during initialization, before Deserialize reaches
        /// Read9_SetRecordingJobConfiguration.
        /// </summary>
        protected override void InitIDs() {
            this.id8_RecordingToken = this.Reader.NameTable.Add("RecordingToken");
            this.id13_Item = this.Reader.NameTable.Add("RecordingJobConfigurationExtension");
            this.id17_Tracks = this.Reader.NameTable.Add("Tracks");
            this.id9_Mode = this.Reader.NameTable.Add("Mode");
            this.id1_SetRecordingJobConfiguration = this.Reader.NameTable.Add("SetRecordingJobConfiguration");
            this.id10_Priority = this.Reader.NameTable.Add("Priority");
            this.id23_Type = this.Reader.NameTable.Add("Type");
            this.id24_Token = this.Reader.NameTable.Add("Token");
            this.id6_RecordingJobConfiguration = this.Reader.NameTable.Add("RecordingJobConfiguration");
            this.id4_JobToken = this.Reader.NameTable.Add("JobToken");
            this.id11_Source = this.Reader.NameTable.Add("Source");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/recording/wsdl");
            this.id12_Extension = this.Reader.NameTable.Add("Extension");
            this.id21_Destination = this.Reader.NameTable.Add("Destination");
            this.id19_RecordingJobTrack = this.Reader.NameTable.Add("RecordingJobTrack");
            this.id7_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            this.id14_RecordingJobSource = this.Reader.NameTable.Add("RecordingJobSource");
            this.id15_SourceToken = this.Reader.NameTable.Add("SourceToken");
            this.id22_SourceReference = this.Reader.NameTable.Add("SourceReference");
            this.id18_RecordingJobSourceExtension = this.Reader.NameTable.Add("RecordingJobSourceExtension");
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id16_AutoCreateReceiver = this.Reader.NameTable.Add("AutoCreateReceiver");
            this.id20_SourceTag = this.Reader.NameTable.Add("SourceTag");
            this.id5_JobConfiguration = this.Reader.NameTable.Add("JobConfiguration");
        }
    }

    /// <summary>
    /// Base for the typed serializer. It supplies the reader and writer that XmlSerializer drives,
    /// creating a new instance on each call so that no parsing or writing state is carried from one
    /// operation to the next.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetRecordingJobConfiguration();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetRecordingJobConfiguration();
        }
    }

    /// <summary>
    /// Typed serializer for SetRecordingJobConfiguration alone. It relies on the reader and writer
    /// produced by its base class.
    /// </summary>
    public sealed class SetRecordingJobConfigurationSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Returns true only when the reader is at, or can move past whitespace and comments to, a
        /// start tag named SetRecordingJobConfiguration in the recording WSDL namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("SetRecordingJobConfiguration", "http://www.onvif.org/ver10/recording/wsdl");
        }
        
        /// <summary>
        /// The writer passed in comes from CreateWriter, so the cast holds. The object is handed
        /// unchanged to Write9_SetRecordingJobConfiguration.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetRecordingJobConfiguration)(writer)).Write9_SetRecordingJobConfiguration(objectToSerialize);
        }
        
        /// <summary>
        /// The reader likewise comes from CreateReader. The result is the object built by
        /// Read9_SetRecordingJobConfiguration, or null when the input holds no element.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetRecordingJobConfiguration)(reader)).Read9_SetRecordingJobConfiguration();
        }
    }

    /// <summary>
    /// Registers this reader and writer for lookup by type. Three tables map a key built from the
    /// type's full name and the recording namespace to a read method name, a write method name or a
    /// serializer instance. CanSerialize and GetSerializer answer yes only for
    /// SetRecordingJobConfiguration.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Stays null until ReadMethods is first read, then holds the one-entry table built there.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access creates a new reader, so no two callers share reader state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetRecordingJobConfiguration();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetRecordingJobConfiguration();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // Builds the table in a local variable and stores it only if the field is still
                // null. The field therefore goes straight from null to a filled table, and a table
                // stored earlier is kept.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmpReadMethods = new System.Collections.Hashtable();
                    // The key joins the full type name, the recording namespace and a False flag.
                    // Its value names the entry-point read method.
                    _tmpReadMethods["Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration:http://www.onvif.o" +
                            "rg/ver10/recording/wsdl::False:"] = "Read9_SetRecordingJobConfiguration";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmpReadMethods;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                // Follows the same build-then-store pattern as ReadMethods, mapping the same key
                // to the name of the entry-point write method.
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmpWriteMethods = new System.Collections.Hashtable();
                    _tmpWriteMethods["Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration:http://www.onvif" +
                            ".org/ver10/recording/wsdl::False:"] = "Write9_SetRecordingJobConfiguration";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmpWriteMethods;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                // Follows the same build-then-store pattern. The stored
                // SetRecordingJobConfigurationSerializer instance is reused by every later lookup
                // that reads this table.
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmpTypedSerializers = new System.Collections.Hashtable();
                    _tmpTypedSerializers.Add("Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration:http://www" +
                            ".onvif.org/ver10/recording/wsdl::False:", new SetRecordingJobConfigurationSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmpTypedSerializers;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Uses an exact type match, so a subclass of SetRecordingJobConfiguration gives false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the one supported type, and null for every other type,
        /// including subclasses.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.SetRecordingJobConfiguration))) {
                return new SetRecordingJobConfigurationSerializer();
            }
            return null;
        }
    }
}
