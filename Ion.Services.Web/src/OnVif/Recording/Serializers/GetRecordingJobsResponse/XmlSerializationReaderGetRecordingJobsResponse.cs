/*
 * Turns a GetRecordingJobsResponse XML message into an object graph by reading an XmlReader
 * forward once, with one Read method per type. Read10 is the public entry point. It checks the
 * root element and descends through Read9 to each job item (Read8), then that item's configuration
 * (Read7). From there it reaches the configuration's sources (Read5) and extension (Read6), and
 * each source's reference (Read2), tracks (Read3) and extension (Read4). Every Read method starts
 * with the reader on its element's start tag and leaves it just past that element's end, so the
 * caller's loop continues with the next sibling. Names are matched by reference against strings
 * that InitIDs puts into the reader's name table, so InitIDs must run before any read.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingJobsResponse {
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;
    using System.Xml.Serialization;
    
    /// <remarks/>
    public class XmlSerializationReaderGetRecordingJobsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Atomized names filled in by InitIDs from Reader.NameTable. The reader returns LocalName
        /// and NamespaceURI from that same table, so a reference comparison against these fields is
        /// enough to match a name. They stay null until InitIDs runs, and then no comparison
        /// succeeds.
        /// </summary>
        private string id10_RecordingToken;
        private string id15_Item;
        private string id19_Tracks;
        private string id1_GetRecordingJobsResponse;
        private string id11_Mode;
        private string id18_AutoCreateReceiver;
        private string id12_Priority;
        private string id25_Type;
        private string id26_Token;
        private string id9_RecordingJobConfiguration;
        private string id7_JobToken;
        private string id5_GetRecordingJobsResponseItem;
        private string id23_Destination;
        /// <summary>
        /// Namespace shared by the response wrapper and its JobItem children, checked together with
        /// the local name wherever those two are matched.
        /// </summary>
        private string id2_Item;
        private string id14_Extension;
        private string id4_JobItem;
        private string id21_RecordingJobTrack;
        /// <summary>
        /// Namespace of every element below JobItem, and of the xsi:type names that those elements
        /// may declare.
        /// </summary>
        private string id6_Item;
        private string id16_RecordingJobSource;
        private string id17_SourceToken;
        private string id24_SourceReference;
        private string id20_RecordingJobSourceExtension;
        /// <summary>
        /// Serves both as the xsi:type name expected on the wrapper in Read9 and as the namespace
        /// of the Type attribute matched in Read2.
        /// </summary>
        private string id3_Item;
        private string id13_Source;
        private string id22_SourceTag;
        private string id8_JobConfiguration;
        
        /// <remarks/>
        public object Read10_GetRecordingJobsResponse() {
            // Returns the parsed GetRecordingJobsResponse, or null when the reader holds no
            // element at all. Any other root element throws.
            object o = null;
            // MoveToContent skips the XML declaration, whitespace and comments, so NodeType
            // reflects the first real node.
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The root must be GetRecordingJobsResponse in the recording wsdl namespace. Both
                // tests compare by reference and depend on the atomized names from InitIDs.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_GetRecordingJobsResponse)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read9_GetRecordingJobsResponse(false, true);
                }
                else {
                    // A wrong root element aborts the whole read with an exception instead of
                    // being skipped.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached when no element follows, for example at end of input. UnknownNode
                // reports the expected qualified name and o stays null.
                this.UnknownNode(null, @"http://www.onvif.org/ver10/recording/wsdl:GetRecordingJobsResponse");
            }
            return ((object)(o));
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse Read9_GetRecordingJobsResponse(bool isNullable, bool checkType) {
            // Builds the response object from the wrapper element, gathering its JobItem children
            // into one array. An xsi:type attribute, if present, must match the expected name and
            // namespace or the read throws. A missing xsi:type is accepted.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            // Every call in this file passes isNullable as false, so ReadNull is never consulted
            // and xsi:nil gets no special handling here.
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse o;
            o = new Ion.Services.Web.OnVif.Recording.GetRecordingJobsResponse();
            // a_0 is a growable buffer and ca_0 counts its filled slots. The array given to the
            // object is trimmed to ca_0 at the end.
            Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // The wrapper has no property for attributes, so every attribute except a namespace
            // declaration goes to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Moves back from the last attribute to the element node, which IsEmptyElement and
            // ReadStartElement both need.
            this.Reader.MoveToElement();
            // A self-closing wrapper has no end tag to consume, so it is skipped whole. With
            // nothing read, ShrinkArray with isNullable true yields null, leaving JobItem null
            // rather than an empty array.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.JobItem = ((Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            // Snapshot of ReaderCount. CheckReaderCount compares against it to detect an iteration
            // that didn't advance the reader.
            int readerCount0 = this.ReaderCount;
            // The loop stops at the wrapper's closing tag, or at None if the input ends early.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // JobItem is matched in the recording wsdl namespace. The elements inside it
                    // are matched in the schema namespace instead.
                    if (((object)(this.Reader.LocalName) == (object)(this.id4_JobItem)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // EnsureArrayIndex returns the same buffer while ca_0 fits, and a larger
                        // copy once it doesn't. For example, three JobItem elements leave ca_0 at
                        // 3 and the final JobItem array with three entries in document order.
                        a_0 = ((Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem[])(this.EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem))));
                        a_0[ca_0++] = this.Read8_GetRecordingJobsResponseItem(false, true);
                    }
                    else {
                        // Any other child element is reported and skipped, so parsing resumes at
                        // its next sibling.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/recording/wsdl:JobItem");
                    }
                }
                else {
                    // Text or other non-element content directly inside the wrapper is reported
                    // and skipped the same way.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/recording/wsdl:JobItem");
                }
                this.Reader.MoveToContent();
                // Throws when the reader has stopped advancing across iterations, so malformed
                // input cannot trap this loop.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.JobItem = ((Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem[])(this.ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem), true)));
            // Consumes the wrapper's end tag, leaving the reader on whatever follows it for
            // Read10.
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem Read8_GetRecordingJobsResponseItem(bool isNullable, bool checkType) {
            // Builds one job item: a JobToken string, a nested JobConfiguration, and open content.
            // Every foreign attribute is kept in AnyAttr and every unmatched child element in Any.
            // The xsi:type check works as in Read9, here against the item type in the schema
            // namespace.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id5_GetRecordingJobsResponseItem)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem o;
            o = new Ion.Services.Web.OnVif.Common.GetRecordingJobsResponseItem();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[4];
            // Each attribute that isn't a namespace declaration is turned into an XmlAttribute
            // through Document.ReadNode and kept, instead of being reported as unknown.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    // Passes the attribute to the base class's WSDL arrayType handling before it
                    // is stored.
                    this.ParseWsdlArrayType(attr);
                    a_3 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ca_3++] = attr;
                }
            }
            // Provisional values; Any and AnyAttr are assigned again on each of the two return
            // paths below.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // An empty item element carries no JobToken or configuration, only whatever attributes
            // were collected above.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // paramsRead[0] keeps only the first JobToken. With two JobToken elements,
                    // JobToken takes the first, while the second fails this test and ends up in
                    // Any.
                    if (((((object)(this.Reader.LocalName) == (object)(this.id7_JobToken)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[0] == false))) {
                        // ReadElementString returns the element's text and moves past it. It
                        // throws if the element has child elements.
                        o.JobToken = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((((object)(this.Reader.LocalName) == (object)(this.id8_JobConfiguration)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[1] == false))) {
                        // Read7 parses the whole configuration subtree and leaves the reader just
                        // after its end tag.
                        o.JobConfiguration = this.Read7_RecordingJobConfiguration(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        // Unmatched children are kept whole as XmlElement nodes through
                        // ReadXmlNode. This includes elements from other namespaces and repeated
                        // JobToken or JobConfiguration elements.
                        a_2 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                        a_2[ca_2++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Only non-element nodes such as stray text get here, because the else branch
                    // above takes every element.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:JobToken, http://www.onvif.org/ver10/schema:JobConfiguration");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            // Final trim of both buffers to the number of nodes actually read. Either array is
            // null when nothing was collected.
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.RecordingJobConfiguration Read7_RecordingJobConfiguration(bool isNullable, bool checkType) {
            // Builds a RecordingJobConfiguration with RecordingToken, Mode and Priority, a
            // repeatable Source list, an optional Extension, and foreign attributes in AnyAttr.
            // Unlike Read8, it reports and discards unrecognized child elements rather than
            // keeping them.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id9_RecordingJobConfiguration)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.RecordingJobConfiguration();
            Ion.Services.Web.OnVif.Common.RecordingJobSource[] a_5 = null;
            int ca_5 = 0;
            System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;
            // paramsRead slots follow the order of the checks below. The Source slot is never
            // consulted because Source may repeat.
            bool[] paramsRead = new bool[6];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    // Foreign attributes are captured into a_6 the same way as in Read8.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_6 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_6, ca_6, typeof(System.Xml.XmlAttribute))));
                    a_6[ca_6++] = attr;
                }
            }
            o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.ShrinkArray(a_5, ca_5, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.ShrinkArray(a_5, ca_5, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((((object)(this.Reader.LocalName) == (object)(this.id10_RecordingToken)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[0] == false))) {
                        // RecordingToken is stored as raw text, with no whitespace handling.
                        o.RecordingToken = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((((object)(this.Reader.LocalName) == (object)(this.id11_Mode)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[1] == false))) {
                        o.Mode = this.Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (((((object)(this.Reader.LocalName) == (object)(this.id12_Priority)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[2] == false))) {
                        // Priority is parsed by XmlConvert.ToInt32. For example, "5" gives 5,
                        // while "high" or "3000000000", which exceeds Int32, throws and aborts the
                        // entire read.
                        o.Priority = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (((object)(this.Reader.LocalName) == (object)(this.id13_Source)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        a_5 = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.EnsureArrayIndex(a_5, ca_5, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource))));
                        a_5[ca_5++] = this.Read5_RecordingJobSource(false, true);
                    }
                    else if (((((object)(this.Reader.LocalName) == (object)(this.id14_Extension)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[4] == false))) {
                        // Read6_Item parses the extension container, which keeps arbitrary child
                        // elements.
                        o.Extension = this.Read6_Item(false, true);
                        paramsRead[4] = true;
                    }
                    else {
                        // An unknown child, or a repeat of a guarded one such as a second Mode, is
                        // reported and skipped. The first value stays in place.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:Priority, http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Sources and attributes are trimmed only after the loop, because Source elements can
            // be interleaved with the other children.
            o.Source = ((Ion.Services.Web.OnVif.Common.RecordingJobSource[])(this.ShrinkArray(a_5, ca_5, typeof(Ion.Services.Web.OnVif.Common.RecordingJobSource), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension Read6_Item(bool isNullable, bool checkType) {
            // Reads a RecordingJobConfigurationExtension, which holds nothing but arbitrary child
            // elements. Attributes other than namespace declarations are reported and skipped.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id15_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.RecordingJobConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // A self-closing extension yields an object whose Any is null.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every child element is stored whole in Any, whatever its name or namespace,
                    // in document order.
                    a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text and other non-element content is reported with an empty list of
                    // expected names.
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.RecordingJobSource Read5_RecordingJobSource(bool isNullable, bool checkType) {
            // Builds a RecordingJobSource: SourceToken as a structured SourceReference, an
            // AutoCreateReceiver flag, repeatable Tracks, an optional Extension, and foreign
            // attributes kept in AnyAttr.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id16_RecordingJobSource)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobSource o;
            o = new Ion.Services.Web.OnVif.Common.RecordingJobSource();
            Ion.Services.Web.OnVif.Common.RecordingJobTrack[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            // Slots 0, 1 and 3 guard SourceToken, AutoCreateReceiver and Extension. Tracks repeat,
            // so their slot is not checked.
            bool[] paramsRead = new bool[5];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_4 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute))));
                    a_4[ca_4++] = attr;
                }
            }
            o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((((object)(this.Reader.LocalName) == (object)(this.id17_SourceToken)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[0] == false))) {
                        // SourceToken has its own attribute and child content, so Read2 parses it
                        // instead of ReadElementString.
                        o.SourceToken = this.Read2_SourceReference(false, true);
                        paramsRead[0] = true;
                    }
                    else if (((((object)(this.Reader.LocalName) == (object)(this.id18_AutoCreateReceiver)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[1] == false))) {
                        // Marks the boolean as present, so an element that is absent stays
                        // distinguishable from one that says false.
                        o.AutoCreateReceiverSpecified = true;
                        // XmlConvert.ToBoolean accepts "true", "false", "1" and "0". For example,
                        // "1" gives true, while "yes" throws.
                        o.AutoCreateReceiver = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((object)(this.Reader.LocalName) == (object)(this.id19_Tracks)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        a_3 = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.EnsureArrayIndex(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack))));
                        a_3[ca_3++] = this.Read3_RecordingJobTrack(false, true);
                    }
                    else if (((((object)(this.Reader.LocalName) == (object)(this.id14_Extension)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[3] == false))) {
                        // Read4 parses the source's extension container.
                        o.Extension = this.Read4_RecordingJobSourceExtension(false, true);
                        paramsRead[3] = true;
                    }
                    else {
                        // Unknown elements, and repeats of SourceToken, AutoCreateReceiver or
                        // Extension, are reported and skipped.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:AutoCreateReceiver, http://www.onvif.org/ver10/schema:Tracks, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SourceToken, http://www.onvif.org/ver10/schema:AutoCreateReceiver, http://www.onvif.org/ver10/schema:Tracks, http://www.onvif.org/ver10/schema:Extension");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.Tracks = ((Ion.Services.Web.OnVif.Common.RecordingJobTrack[])(this.ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.RecordingJobTrack), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension Read4_RecordingJobSourceExtension(bool isNullable, bool checkType) {
            // Reads a RecordingJobSourceExtension in the same way Read6_Item reads the
            // configuration extension. Child elements are kept raw in Any, and stray attributes
            // are reported.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id20_RecordingJobSourceExtension)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension o;
            o = new Ion.Services.Web.OnVif.Common.RecordingJobSourceExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // A self-closing extension element leaves Any null.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Any child element is kept whole, regardless of name.
                    a_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Non-element content is reported with no expected names.
                    this.UnknownNode(((object)(o)), @"");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.RecordingJobTrack Read3_RecordingJobTrack(bool isNullable, bool checkType) {
            // Builds a RecordingJobTrack from SourceTag and Destination text. Unmatched child
            // elements and foreign attributes are kept as raw nodes in Any and AnyAttr.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id21_RecordingJobTrack)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RecordingJobTrack o;
            o = new Ion.Services.Web.OnVif.Common.RecordingJobTrack();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[4];
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_3 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ca_3++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing track leaves SourceTag and Destination unset and only the collected
            // attributes in AnyAttr.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first SourceTag is taken. A second one falls through to Any, and a
                    // repeated Destination does the same.
                    if (((((object)(this.Reader.LocalName) == (object)(this.id22_SourceTag)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[0] == false))) {
                        o.SourceTag = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (((((object)(this.Reader.LocalName) == (object)(this.id23_Destination)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[1] == false))) {
                        o.Destination = this.Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else {
                        // Raw capture through ReadXmlNode also consumes the element's subtree, so
                        // the loop resumes after it.
                        a_2 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                        a_2[ca_2++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Reached only for non-element content such as text between the track's
                    // children.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SourceTag, http://www.onvif.org/ver10/schema:Destination");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        private Ion.Services.Web.OnVif.Common.SourceReference Read2_SourceReference(bool isNullable, bool checkType) {
            // Builds a SourceReference from a Type attribute and a Token element. Other attributes
            // and child elements are kept as raw nodes.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((object)(xsiType.Name) != (object)(this.id24_SourceReference)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.SourceReference o;
            o = new Ion.Services.Web.OnVif.Common.SourceReference();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[4];
            // Unlike the other attribute loops, this one first tests each attribute for Type,
            // matched by reference against id25_Type and the namespace in id3_Item.
            while (this.Reader.MoveToNextAttribute()) {
                if (((((object)(this.Reader.LocalName) == (object)(this.id25_Type)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id3_Item))) 
                            && (paramsRead[2] == false))) {
                    // The attribute value is passed through the base class's CollapseWhitespace
                    // before being stored.
                    o.Type = CollapseWhitespace(this.Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_3 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ca_3++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // A self-closing reference can still carry Type and foreign attributes, all read
            // above.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first Token element fills Token. Later Token elements and any other
                    // child elements go into Any.
                    if (((((object)(this.Reader.LocalName) == (object)(this.id26_Token)) 
                                && ((object)(this.Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[0] == false))) {
                        o.Token = this.Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        a_2 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                        a_2[ca_2++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content inside the reference is reported and skipped.
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Token");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <remarks/>
        protected override void InitCallbacks() {
        }
        
        /// <remarks/>
        protected override void InitIDs() {
            // Must run before any Read method. It stores in each idN field the name-table instance
            // the reader will return for that string. The Read methods compare names by reference,
            // so strings not taken from Reader.NameTable would never match and every element would
            // look unknown.
            this.id10_RecordingToken = this.Reader.NameTable.Add(@"RecordingToken");
            this.id15_Item = this.Reader.NameTable.Add(@"RecordingJobConfigurationExtension");
            this.id19_Tracks = this.Reader.NameTable.Add(@"Tracks");
            this.id1_GetRecordingJobsResponse = this.Reader.NameTable.Add(@"GetRecordingJobsResponse");
            this.id11_Mode = this.Reader.NameTable.Add(@"Mode");
            this.id18_AutoCreateReceiver = this.Reader.NameTable.Add(@"AutoCreateReceiver");
            this.id12_Priority = this.Reader.NameTable.Add(@"Priority");
            this.id25_Type = this.Reader.NameTable.Add(@"Type");
            this.id26_Token = this.Reader.NameTable.Add(@"Token");
            this.id9_RecordingJobConfiguration = this.Reader.NameTable.Add(@"RecordingJobConfiguration");
            this.id7_JobToken = this.Reader.NameTable.Add(@"JobToken");
            this.id5_GetRecordingJobsResponseItem = this.Reader.NameTable.Add(@"GetRecordingJobsResponseItem");
            this.id23_Destination = this.Reader.NameTable.Add(@"Destination");
            // Namespace for the response wrapper and JobItem, shared with id2_Item checks in
            // Read10 and Read9.
            this.id2_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver10/recording/wsdl");
            this.id14_Extension = this.Reader.NameTable.Add(@"Extension");
            this.id4_JobItem = this.Reader.NameTable.Add(@"JobItem");
            this.id21_RecordingJobTrack = this.Reader.NameTable.Add(@"RecordingJobTrack");
            // Namespace for all elements and xsi:type names from JobItem's contents downward.
            this.id6_Item = this.Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id16_RecordingJobSource = this.Reader.NameTable.Add(@"RecordingJobSource");
            this.id17_SourceToken = this.Reader.NameTable.Add(@"SourceToken");
            this.id24_SourceReference = this.Reader.NameTable.Add(@"SourceReference");
            this.id20_RecordingJobSourceExtension = this.Reader.NameTable.Add(@"RecordingJobSourceExtension");
            this.id3_Item = this.Reader.NameTable.Add(@"");
            this.id13_Source = this.Reader.NameTable.Add(@"Source");
            this.id22_SourceTag = this.Reader.NameTable.Add(@"SourceTag");
            this.id8_JobConfiguration = this.Reader.NameTable.Add(@"JobConfiguration");
        }
    }
}
