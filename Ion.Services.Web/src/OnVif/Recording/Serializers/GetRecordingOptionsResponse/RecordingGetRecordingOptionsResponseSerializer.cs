/*
 * Converts a GetRecordingOptionsResponse object graph to and from XML in the recording WSDL
 * namespace, following the fixed nesting response → Options → Job and Track. XmlSerializerContract
 * is the lookup entry: it reports that only that exact type is handled and hands out
 * GetRecordingOptionsResponseSerializer. That serializer's Deserialize and Serialize cast the
 * reader and writer supplied by XmlSerializer1 and call the top-level Read6 or Write6 method.
 * Reading descends through Read5, Read4, Read2 and Read3 and matches names by reference against
 * strings that InitIDs placed in the reader's name table, so InitIDs must run before any Read
 * method. Writing descends through Write5, Write4, Write2 and Write3 in the same element order.
 */
namespace Ion.Services.Web.OnVif.Recording.Serializers.GetRecordingOptionsResponse {
    
    
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// These three caches start null and are each filled on first access by their matching
        /// getter; the three tables use the same key string, so a change to it must be made in all
        /// of them.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Returns a new reader on every access, so no parsing state is shared between callers.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetRecordingOptionsResponse();
            }
        }
        
        /// <summary>
        /// Like Reader, this creates a new writer on each access.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetRecordingOptionsResponse();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is built in a local and stored only if the field is still null, so the
                // field only ever receives a completed table. Its single entry names the reader's
                // public entry method, and renaming Read6_GetRecordingOptionsResponse requires
                // changing this string.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse:http://www.onvif.org/ve" +
                        "r10/recording/wsdl::False:"] = "Read6_GetRecordingOptionsResponse";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                // Mirrors ReadMethods for the writer; the value must name
                // Write6_GetRecordingOptionsResponse exactly.
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse:http://www.onvif.org/ve" +
                        "r10/recording/wsdl::False:"] = "Write6_GetRecordingOptionsResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                // Same lazy build, but the table stores one serializer instance, so every lookup
                // through this table returns that same object; Add cannot hit a duplicate key here
                // because the table is new.
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse:http://www.onvif.org/ve" +
                            "r10/recording/wsdl::False:", new GetRecordingOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// The comparison is exact, so a subclass of GetRecordingOptionsResponse returns false,
        /// which matches the writer's exact-type check.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Unlike TypedSerializers, this creates a new serializer on each call; any other type,
        /// including a subclass, yields null rather than an exception.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse))) {
                return new GetRecordingOptionsResponseSerializer();
            }
            return null;
        }
    }
    
    /// <summary>
    /// Each ReadN method takes isNullable, which honours xsi:nil, and checkType, which validates
    /// xsi:type. The nested calls pass false and true, so xsi:nil is never checked on child
    /// elements while a mismatched xsi:type still throws.
    /// </summary>
    public class XmlSerializationReaderGetRecordingOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These fields hold name-table atoms filled by InitIDs, and the Read methods compare
        /// reader names to them by reference, which only works because both come from the same name
        /// table. id2_Item is the recording namespace; id3_Item is used both as the namespace
        /// expected on plain attributes and as the xsi:type name accepted for the root element.
        /// </summary>
        private string id3_Item;
        
        private string id6_Job;
        
        private string id14_Spare;
        
        private string id11_SpareAudio;
        
        private string id8_TrackOptions;
        
        private string id15_CompatibleSources;
        
        private string id2_Item;
        
        private string id5_RecordingOptions;
        
        private string id10_SpareVideo;
        
        private string id7_Track;
        
        private string id13_JobOptions;
        
        private string id9_SpareTotal;
        
        private string id12_SpareMetadata;
        
        private string id1_GetRecordingOptionsResponse;
        
        private string id4_Options;
        
        /// <summary>
        /// The entry point skips to the first content node. If that node is an element, it must be
        /// GetRecordingOptionsResponse in the recording namespace, or an exception is thrown. Any
        /// other node goes to UnknownNode, and the method then returns null.
        /// </summary>
        public object Read6_GetRecordingOptionsResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)((object)Reader.LocalName) == (object)id1_GetRecordingOptionsResponse &&
                     (object)((object)Reader.NamespaceURI) == (object)id2_Item)) {
                    o = this.Read5_GetRecordingOptionsResponse(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/recording/wsdl:GetRecordingOptionsResponse");
            }
            return ((object)(o));
        }
        
        private global::Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse Read5_GetRecordingOptionsResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // When checkType is on and an xsi:type is present, both its name and its namespace
            // must equal the expected atoms, or CreateUnknownTypeException is thrown; without an
            // xsi:type the element is accepted as it is.
            if (((checkType && (xsiType != null)) 
                        && (((object)((object)xsiType.Name) != (object)id3_Item) 
                        || ((object)((object)xsiType.Namespace) != (object)id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse o = new global::Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse();
            // paramsRead[0] records that Options has been read, so a second Options element falls
            // through to UnknownNode instead of overwriting the first.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                // Every attribute other than a namespace declaration is reported through
                // UnknownNode; the response type keeps no attributes.
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing response element is consumed in one step and yields an object with no
            // Options.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            // CheckReaderCount uses whileIterations2 and readerCount2 to track the reader's
            // progress on each pass, guarding against a loop that no longer advances the reader.
            int readerCount2 = base.ReaderCount;
            // The loop stops at the parent's end tag or at the end of input, where NodeType is
            // None.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (((object)((object)Reader.LocalName) == (object)id4_Options &&
                                     (object)((object)Reader.NamespaceURI) == (object)id2_Item)))) {
                        o.Options = this.Read4_RecordingOptions(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:Options");
                    }
                }
                else {
                    // Text or other non-element content inside the response is also passed to
                    // UnknownNode.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:Options");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // ReadEndElement consumes the closing tag, leaving the caller's reader after this
            // element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Job and Track are taken once each; every other child element, including a repeated Job
        /// or Track, is kept as an XmlElement in Any. For example, the children Job, Foo, Track,
        /// Bar set Job and Track and give Any = [Foo, Bar].
        /// </summary>
        private global::Ion.Services.Web.OnVif.Recording.RecordingOptions Read4_RecordingOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)((object)xsiType.Name) != (object)id5_RecordingOptions) 
                        || ((object)((object)xsiType.Namespace) != (object)id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Recording.RecordingOptions o = new global::Ion.Services.Web.OnVif.Recording.RecordingOptions();
            // a_2 is the growing buffer for unmatched elements and n_2 is its used count;
            // EnsureArrayIndex enlarges the buffer as needed, and ShrinkArray trims it to n_2
            // entries before it is stored in Any.
            global::System.Xml.XmlElement[] a_2 = null;
            int n_2 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // An empty Options element still assigns Any from the untouched buffer, so both
                // exit paths set the property the same way.
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_2, n_2, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (((object)((object)Reader.LocalName) == (object)id6_Job &&
                                     (object)((object)Reader.NamespaceURI) == (object)id2_Item)))) {
                        o.Job = this.Read2_JobOptions(false, true);
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && (((object)((object)Reader.LocalName) == (object)id7_Track &&
                                     (object)((object)Reader.NamespaceURI) == (object)id2_Item)))) {
                        o.Track = this.Read3_TrackOptions(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        a_2 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex(a_2, n_2, typeof(global::System.Xml.XmlElement))));
                        // ReadXmlNode(false) reads the whole element subtree as a node and moves
                        // the reader past it, so the loop continues at the next sibling.
                        a_2[n_2++] = ((global::System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Text between children is not kept; only elements reach Any.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/recording/wsdl:Job, http://www.onvif.org/ver1" +
                            "0/recording/wsdl:Track");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_2, n_2, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Track carries all its data in attributes. The four Spare counts are parsed as xs:int,
        /// and each sets its matching Specified flag so the writer can tell an absent attribute
        /// from a zero. Child content is never stored.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Recording.TrackOptions Read3_TrackOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)((object)xsiType.Name) != (object)id8_TrackOptions) 
                        || ((object)((object)xsiType.Namespace) != (object)id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Recording.TrackOptions o = new global::Ion.Services.Web.OnVif.Recording.TrackOptions();
            global::System.Xml.XmlAttribute[] a_4 = null;
            int n_4 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) 
                            && (((object)((object)Reader.LocalName) == (object)id9_SpareTotal) && 
                        ((object)((object)Reader.NamespaceURI) == (object)id3_Item)))) {
                    // XmlConvert.ToInt32 throws on non-numeric or out-of-range text: "12" gives
                    // 12, while "1e3" or "3000000000" fails the whole read.
                    o.SpareTotal = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.SpareTotalSpecified = true;
                    paramsRead[0] = true;
                }
                else if (((paramsRead[1] == false) 
                            && (((object)((object)Reader.LocalName) == (object)id10_SpareVideo) && 
                        ((object)((object)Reader.NamespaceURI) == (object)id3_Item)))) {
                    o.SpareVideo = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.SpareVideoSpecified = true;
                    paramsRead[1] = true;
                }
                else if (((paramsRead[2] == false) 
                            && (((object)((object)Reader.LocalName) == (object)id11_SpareAudio) && 
                        ((object)((object)Reader.NamespaceURI) == (object)id3_Item)))) {
                    o.SpareAudio = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.SpareAudioSpecified = true;
                    paramsRead[2] = true;
                }
                else if (((paramsRead[3] == false) 
                            && (((object)((object)Reader.LocalName) == (object)id12_SpareMetadata) && 
                        ((object)((object)Reader.NamespaceURI) == (object)id3_Item)))) {
                    o.SpareMetadata = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.SpareMetadataSpecified = true;
                    paramsRead[3] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other attribute that is not a namespace declaration is read as an
                    // XmlAttribute through the reader's Document, passed to ParseWsdlArrayType,
                    // and appended to the AnyAttr buffer.
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_4 = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(a_4, n_4, typeof(global::System.Xml.XmlAttribute))));
                    a_4[n_4++] = attr;
                }
            }
            // AnyAttr is set as soon as the attribute pass ends, so both the empty-element return
            // and the full path carry the collected attributes.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_4, n_4, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_4, n_4, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Element and non-element children alike are handed to UnknownNode; nothing
                    // inside Track is kept.
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_4, n_4, typeof(global::System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Spare is parsed like the Track counts and sets SpareSpecified. CompatibleSources is a
        /// whitespace-separated list attribute. Any other attribute goes to AnyAttr.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Recording.JobOptions Read2_JobOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType && (xsiType != null)) 
                        && (((object)((object)xsiType.Name) != (object)id13_JobOptions) 
                        || ((object)((object)xsiType.Namespace) != (object)id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Recording.JobOptions o = new global::Ion.Services.Web.OnVif.Recording.JobOptions();
            string[] a_1 = null;
            int n_1 = 0;
            global::System.Xml.XmlAttribute[] a_2 = null;
            int n_2 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (((paramsRead[0] == false) 
                            && (((object)((object)Reader.LocalName) == (object)id14_Spare) && 
                        ((object)((object)Reader.NamespaceURI) == (object)id3_Item)))) {
                    o.Spare = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.SpareSpecified = true;
                    paramsRead[0] = true;
                }
                else if (((object)((object)Reader.LocalName) == (object)id15_CompatibleSources) && ((object)((object)Reader.NamespaceURI) == (object)id3_Item)) {
                    // Split(null) splits on whitespace without dropping empty entries, so "a b"
                    // gives ["a", "b"] but "a  b" with two spaces gives ["a", "", "b"]. The tokens
                    // are appended to a_1 and later trimmed into CompatibleSources.
                    string[] vals = Reader.Value.Split(null);
                    for (int i = 0; (i < vals.Length); i++) {
                        a_1 = ((string[])(EnsureArrayIndex(a_1, n_1, typeof(string))));
                        a_1[n_1++] = vals[i];
                    }
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, n_2, typeof(global::System.Xml.XmlAttribute))));
                    a_2[n_2++] = attr;
                }
            }
            // Both arrays are assigned right after the attribute pass and again before each
            // return, so every exit path publishes the same contents.
            o.CompatibleSources = ((string[])(ShrinkArray(a_1, n_1, typeof(string), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_2, n_2, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.CompatibleSources = ((string[])(ShrinkArray(a_1, n_1, typeof(string), true)));
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_2, n_2, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Job has no recognised child elements; all of its content is passed to
                    // UnknownNode.
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.CompatibleSources = ((string[])(ShrinkArray(a_1, n_1, typeof(string), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_2, n_2, typeof(global::System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered for this reader.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Every name and the namespace that the Read methods compare against is added to the
        /// reader's name table here. Any new name used in a comparison must be added here as well,
        /// or its reference check will never match.
        /// </summary>
        protected override void InitIDs() {
            id3_Item = Reader.NameTable.Add("");
            id6_Job = Reader.NameTable.Add("Job");
            id14_Spare = Reader.NameTable.Add("Spare");
            id11_SpareAudio = Reader.NameTable.Add("SpareAudio");
            id8_TrackOptions = Reader.NameTable.Add("TrackOptions");
            id15_CompatibleSources = Reader.NameTable.Add("CompatibleSources");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/recording/wsdl");
            id5_RecordingOptions = Reader.NameTable.Add("RecordingOptions");
            id10_SpareVideo = Reader.NameTable.Add("SpareVideo");
            id7_Track = Reader.NameTable.Add("Track");
            id13_JobOptions = Reader.NameTable.Add("JobOptions");
            id9_SpareTotal = Reader.NameTable.Add("SpareTotal");
            id12_SpareMetadata = Reader.NameTable.Add("SpareMetadata");
            id1_GetRecordingOptionsResponse = Reader.NameTable.Add("GetRecordingOptionsResponse");
            id4_Options = Reader.NameTable.Add("Options");
        }
    }
    
    /// <summary>
    /// Each WriteN method takes the element name and namespace, plus isNullable, which writes a nil
    /// tag for null, and needType, which writes xsi:type. All nested calls pass false for both, so
    /// a null child is simply left out.
    /// </summary>
    public class XmlSerializationWriterGetRecordingOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Starts the document; a null root still produces an empty GetRecordingOptionsResponse
        /// element rather than no output.
        /// </summary>
        public void Write6_GetRecordingOptionsResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetRecordingOptionsResponse", "http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            TopLevelElement();
            Write5_GetRecordingOptionsResponse("GetRecordingOptionsResponse", "http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse)(o)), false, false);
        }
        
        private void Write5_GetRecordingOptionsResponse(string n, string ns, global::Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false, only the exact type passes, so an instance of a subclass throws
            // CreateUnknownTypeException.
            if (((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.GetRecordingOptionsResponse))) 
                        && !ReferenceEquals(o.GetType(), typeof(object)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, "http://www.onvif.org/ver10/recording/wsdl");
            // Options is written with isNullable false, so a null Options gives a response element
            // with no child.
            Write4_RecordingOptions("Options", "http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Recording.RecordingOptions)(o.Options)), false, false);
            WriteEndElement(o);
        }
        
        private void Write4_RecordingOptions(string n, string ns, global::Ion.Services.Web.OnVif.Recording.RecordingOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.RecordingOptions))) 
                        && !ReferenceEquals(o.GetType(), typeof(object)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("RecordingOptions", "http://www.onvif.org/ver10/recording/wsdl");
            // The output order is Job, then Track, then the extra elements from Any; a null Job or
            // Track is omitted.
            Write2_JobOptions("Job", "http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Recording.JobOptions)(o.Job)), false, false);
            Write3_TrackOptions("Track", "http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Recording.TrackOptions)(o.Track)), false, false);
            {
                global::System.Xml.XmlElement[] a;
                a = ((global::System.Xml.XmlElement[])(o.Any));
                if ((a != null)) {
                    for (int i = 0; (i < a.Length); i++) {
                        if (((a[i] is global::System.Xml.XmlNode) || (a[i] == null))) {
                            global::System.Xml.XmlElement elem = ((global::System.Xml.XmlElement)(a[i]));
                            // Each Any entry is written as its literal element markup.
                            WriteElementLiteral(elem, "", null, false, true);
                        }
                        else throw CreateInvalidAnyTypeException(((object)(a[i])));
                    }
                }
            }
            WriteEndElement(o);
        }
        
        private void Write3_TrackOptions(string n, string ns, global::Ion.Services.Web.OnVif.Recording.TrackOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.TrackOptions))) 
                        && !ReferenceEquals(o.GetType(), typeof(object)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("TrackOptions", "http://www.onvif.org/ver10/recording/wsdl");
            // Each count is written only when its Specified flag is true. For example, SpareVideo
            // = 0 with SpareVideoSpecified false writes no SpareVideo attribute, while SpareTotal
            // = 4 with its flag set writes SpareTotal="4".
            if (o.SpareTotalSpecified) {
                WriteAttribute("SpareTotal", @"", System.Xml.XmlConvert.ToString(((int)(o.SpareTotal))));
            }
            if (o.SpareVideoSpecified) {
                WriteAttribute("SpareVideo", @"", System.Xml.XmlConvert.ToString(((int)(o.SpareVideo))));
            }
            if (o.SpareAudioSpecified) {
                WriteAttribute("SpareAudio", @"", System.Xml.XmlConvert.ToString(((int)(o.SpareAudio))));
            }
            if (o.SpareMetadataSpecified) {
                WriteAttribute("SpareMetadata", @"", System.Xml.XmlConvert.ToString(((int)(o.SpareMetadata))));
            }
            {
                System.Xml.XmlAttribute[] a;
                // The extra attributes in AnyAttr are written after the four known counts.
                a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
                if ((a != null)) {
                    for (int i = 0; (i < a.Length); i++) {
                        global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(a[i]));
                        WriteXmlAttribute(attr, ((object)(o)));
                    }
                }
            }
            if (o.SpareTotalSpecified) {
            }
            if (o.SpareVideoSpecified) {
            }
            if (o.SpareAudioSpecified) {
            }
            if (o.SpareMetadataSpecified) {
            }
            WriteEndElement(o);
        }
        
        private void Write2_JobOptions(string n, string ns, global::Ion.Services.Web.OnVif.Recording.JobOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (((!needType && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.JobOptions))) 
                        && !ReferenceEquals(o.GetType(), typeof(object)))) {
                throw CreateUnknownTypeException(((object)(o)));
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("JobOptions", "http://www.onvif.org/ver10/recording/wsdl");
            // Spare follows the same Specified rule as the Track counts.
            if (o.SpareSpecified) {
                WriteAttribute("Spare", @"", System.Xml.XmlConvert.ToString(((int)(o.Spare))));
            }
            {
                string[] a;
                // CompatibleSources is written as one attribute with its values joined by single
                // spaces, so ["a", "b"] becomes CompatibleSources="a b". A non-null empty array
                // still writes the attribute with an empty value, while null omits it.
                a = ((string[])(o.CompatibleSources));
                if ((a != null)) {
                    string[] vals = ((string[])(a));
                    Writer.WriteStartAttribute(null, "CompatibleSources", "");
                    for (int i = 0; (i < vals.Length); i++) {
                        if ((i != 0)) {
                            Writer.WriteString(" ");
                        }
                        WriteValue(((string)(vals[i])));
                    }
                    Writer.WriteEndAttribute();
                }
            }
            {
                System.Xml.XmlAttribute[] a;
                // The AnyAttr entries follow the known attributes.
                a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
                if ((a != null)) {
                    for (int i = 0; (i < a.Length); i++) {
                        global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(a[i]));
                        WriteXmlAttribute(attr, ((object)(o)));
                    }
                }
            }
            if (o.SpareSpecified) {
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered for this writer.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// This base class supplies new instances of this file's reader and writer to the XmlSerializer
    /// machinery.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetRecordingOptionsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetRecordingOptionsResponse();
        }
    }
    
    public sealed class GetRecordingOptionsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Returns true only when the reader is at a GetRecordingOptionsResponse start element in
        /// the recording namespace; IsStartElement first moves past whitespace and comments to the
        /// next content node.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetRecordingOptionsResponse", @"http://www.onvif.org/ver10/recording/wsdl");
        }
        
        /// <summary>
        /// The writer is cast to the concrete writer type, so any other XmlSerializationWriter
        /// throws InvalidCastException; the object must be a GetRecordingOptionsResponse or null.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetRecordingOptionsResponse)(writer)).Write6_GetRecordingOptionsResponse(objectToSerialize);
        }
        
        /// <summary>
        /// The same cast rule applies to the reader; the result is whatever Read6 returns, which is
        /// null when the first content is not an element.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetRecordingOptionsResponse)(reader)).Read6_GetRecordingOptionsResponse();
        }
    }
}
