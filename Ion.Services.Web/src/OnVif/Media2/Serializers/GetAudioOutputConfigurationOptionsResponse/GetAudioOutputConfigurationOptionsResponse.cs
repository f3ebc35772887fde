/*
 * Maps GetAudioOutputConfigurationOptionsResponse to and from XML in the ONVIF media namespace for
 * System.Xml.Serialization. The writer walks response, Options, then OutputLevelRange through
 * Write5_Item, Write4_Item, Write3_Item and Write2_IntRange. The reader mirrors that walk with
 * Read5_Item down to Read2_IntRange. Its element checks compare against names that InitIDs
 * interned into the reader's NameTable, so those ids must be set before any Read method runs.
 * GetAudioOutputConfigurationOptionsResponseSerializer casts the reader and writer that
 * XmlSerializer1 creates back to these classes. XmlSerializerContract exposes the same serializer
 * through lookup tables keyed by type and namespace.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAudioOutputConfigurationOptionsResponse {
    public class XmlSerializationWriterGetAudioOutputConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// A null root writes one empty response element. Otherwise the object goes to Write4_Item
        /// as a non-nullable element of exactly the declared type.
        /// </summary>
        public void Write5_Item(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag("GetAudioOutputConfigurationOptionsResponse", "http://www.onvif.org/ver20/media/wsdl");
                return;
            }
            TopLevelElement();
            Write4_Item("GetAudioOutputConfigurationOptionsResponse", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse)o), false, false);
        }
        
        private void Write4_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, "http://www.onvif.org/ver20/media/wsdl");
            }
            // Options is a single child here, not an array. When it is null, Write3_Item returns
            // without writing anything, so the response element ends up empty.
            Write3_Item("Options", "http://www.onvif.org/ver20/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions)(o.Options)), false, false);
            WriteEndElement(o);
        }
        
        private void Write3_Item(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("AudioOutputConfigurationOptions", "http://www.onvif.org/ver10/schema");
            }
            // Child order on output is: extension attributes, each OutputTokensAvailable string,
            // each SendPrimacyOptions string, OutputLevelRange, then extension elements. Both
            // string arrays repeat their element name with no wrapper.
            global::System.Xml.XmlAttribute[] a_0 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_0 != null)) {
                int ia_0 = 0;
                for (ia_0 = 0; (ia_0 < a_0.Length); ia_0 = (ia_0 + 1)) {
                    global::System.Xml.XmlAttribute a_0_0 = ((global::System.Xml.XmlAttribute)(a_0[ia_0]));
                    WriteXmlAttribute(a_0_0, o);
                }
            }
            string[] a_1 = ((string[])(o.OutputTokensAvailable));
            if ((a_1 != null)) {
                int ia_1 = 0;
                for (ia_1 = 0; (ia_1 < a_1.Length); ia_1 = (ia_1 + 1)) {
                    WriteElementString("OutputTokensAvailable", "http://www.onvif.org/ver10/schema", ((string)(a_1[ia_1])));
                }
            }
            string[] a_2 = ((string[])(o.SendPrimacyOptions));
            if ((a_2 != null)) {
                int ia_2 = 0;
                for (ia_2 = 0; (ia_2 < a_2.Length); ia_2 = (ia_2 + 1)) {
                    WriteElementString("SendPrimacyOptions", "http://www.onvif.org/ver10/schema", ((string)(a_2[ia_2])));
                }
            }
            // A null OutputLevelRange is omitted, since isNullable is false.
            Write2_IntRange("OutputLevelRange", "http://www.onvif.org/ver10/schema", ((global::Ion.Services.Web.OnVif.Common.IntRange)(o.OutputLevelRange)), false, false);
            global::System.Xml.XmlElement[] a_4 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_4 != null)) {
                int ia_4 = 0;
                for (ia_4 = 0; (ia_4 < a_4.Length); ia_4 = (ia_4 + 1)) {
                    WriteElementLiteral(((global::System.Xml.XmlNode)(a_4[ia_4])), "", null, false, true);
                }
            }
            WriteEndElement(o);
        }
        
        private void Write2_IntRange(string n, string ns, global::Ion.Services.Web.OnVif.Common.IntRange o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(global::Ion.Services.Web.OnVif.Common.IntRange)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("IntRange", "http://www.onvif.org/ver10/schema");
            }
            // Min and Max are both always written, as culture-invariant integers. Example: Min 0
            // and Max 100 give Min with text 0 and Max with text 100.
            WriteElementStringRaw("Min", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Min));
            WriteElementStringRaw("Max", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.Max));
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Each string field holds the NameTable-atomized copy of a name or namespace, assigned in
    /// InitIDs. This lets the Read methods match XmlReader.LocalName and NamespaceURI with
    /// reference comparison instead of string comparison.
    /// </summary>
    public class XmlSerializationReaderGetAudioOutputConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        private string id12_Max;
        
        private string id9_OutputLevelRange;
        
        private string id1_Item;
        
        private string id7_OutputTokensAvailable;
        
        private string id5_Item;
        
        private string id6_Item;
        
        private string id8_SendPrimacyOptions;
        
        private string id3_Item;
        
        private string id4_Options;
        
        private string id10_IntRange;
        
        private string id2_Item;
        
        private string id11_Min;
        
        /// <summary>
        /// Reads only the root. A matching element is parsed by Read4_Item. An element with any
        /// other name or namespace throws. A non-element node, such as the end of input, is passed
        /// to UnknownNode and null is returned.
        /// </summary>
        public object Read5_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((object.ReferenceEquals(Reader.LocalName, id1_Item) 
                            && object.ReferenceEquals(Reader.NamespaceURI, id2_Item))) {
                    o = Read4_Item(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver20/media/wsdl:GetAudioOutputConfigurationOptionsResponse");
            }
            return o;
        }
        
        private global::Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse Read4_Item(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            // When xsi:type is present it must match the interned type name and namespace exactly,
            // or an exception is thrown. isNullable is false on every call in this class, so
            // isNull stays false.
            if ((checkType && (xsiType != null))) {
                if (((!object.ReferenceEquals(xsiType.Name, id3_Item)) 
                            || (!object.ReferenceEquals(xsiType.Namespace, id2_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse o = new global::Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse();
            bool[] paramsRead = new bool[1];
            // Any non-xmlns attribute on the response is not stored and only goes to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing response element yields an object whose Options is left unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // paramsRead[0] lets only the first Options element be read. A second one, or
                    // any other element, is sent to UnknownNode and skipped rather than
                    // overwriting the first.
                    if (((paramsRead[0] == false) 
                                && (object.ReferenceEquals(Reader.LocalName, id4_Options) 
                                && object.ReferenceEquals(Reader.NamespaceURI, id2_Item)))) {
                        o.Options = Read3_Item(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver20/media/wsdl:Options");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver20/media/wsdl:Options");
                }
                Reader.MoveToContent();
                // CheckReaderCount watches whether the reader advanced in this pass, so a node
                // that is never consumed cannot keep the loop running forever.
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Repeated elements and attributes are collected into growable arrays, each with its own
        /// count (a_0/ca_0 and so on). These are trimmed with ShrinkArray only when assigned to the
        /// object.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions Read3_Item(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((!object.ReferenceEquals(xsiType.Name, id5_Item)) 
                            || (!object.ReferenceEquals(xsiType.Namespace, id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions o = new global::Ion.Services.Web.OnVif.Common.AudioOutputConfigurationOptions();
            // Each buffer may be larger than its count because EnsureArrayIndex enlarges it ahead
            // of use. Only the first ca_n slots are meaningful.
            string[] a_0 = null;
            int ca_0 = 0;
            string[] a_1 = null;
            int ca_1 = 0;
            global::System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            global::System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            bool[] paramsRead = new bool[5];
            // Unlike Read4_Item, every non-xmlns attribute is kept: it is read into an
            // XmlAttribute through Document and appended to AnyAttr.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr = ((global::System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_5 = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(a_5, ca_5, typeof(global::System.Xml.XmlAttribute))));
                    a_5[ca_5] = ((global::System.Xml.XmlAttribute)(attr));
                    ca_5 = (ca_5 + 1);
                }
            }
            // These assignments run after the attribute pass. At this point only AnyAttr can hold
            // items; the element-based arrays have not been filled yet.
            o.OutputTokensAvailable = ((string[])(ShrinkArray(a_0, ca_0, typeof(string), true)));
            o.SendPrimacyOptions = ((string[])(ShrinkArray(a_1, ca_1, typeof(string), true)));
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element has no children, so it returns with just the attributes.
            // OutputLevelRange is left unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.OutputTokensAvailable = ((string[])(ShrinkArray(a_0, ca_0, typeof(string), true)));
                o.SendPrimacyOptions = ((string[])(ShrinkArray(a_1, ca_1, typeof(string), true)));
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // OutputTokensAvailable and SendPrimacyOptions may repeat and may be mixed
                    // with other children in any order. Each occurrence is appended. Example:
                    // three OutputTokensAvailable elements give ca_0 = 3 and a three-item array
                    // after ShrinkArray.
                    if ((object.ReferenceEquals(Reader.LocalName, id7_OutputTokensAvailable) 
                                && object.ReferenceEquals(Reader.NamespaceURI, id6_Item))) {
                        a_0 = ((string[])(EnsureArrayIndex(a_0, ca_0, typeof(string))));
                        a_0[ca_0] = Reader.ReadElementString();
                        ca_0 = (ca_0 + 1);
                    }
                    else {
                        if ((object.ReferenceEquals(Reader.LocalName, id8_SendPrimacyOptions) 
                                    && object.ReferenceEquals(Reader.NamespaceURI, id6_Item))) {
                            a_1 = ((string[])(EnsureArrayIndex(a_1, ca_1, typeof(string))));
                            // SendPrimacyOptions text goes through CollapseWhitespace.
                            // OutputTokensAvailable text above is stored exactly as read.
                            a_1[ca_1] = CollapseWhitespace(Reader.ReadElementString());
                            ca_1 = (ca_1 + 1);
                        }
                        else {
                            // Only the first OutputLevelRange is parsed as an IntRange. Later ones
                            // fall through to the extension-element branch below.
                            if (((paramsRead[2] == false) 
                                        && (object.ReferenceEquals(Reader.LocalName, id9_OutputLevelRange) 
                                        && object.ReferenceEquals(Reader.NamespaceURI, id6_Item)))) {
                                o.OutputLevelRange = Read2_IntRange(false, true);
                                paramsRead[2] = true;
                            }
                            else {
                                // Any child element that matches none of the known names, from any
                                // namespace, is kept whole in Any instead of going to UnknownNode.
                                a_4 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex(a_4, ca_4, typeof(global::System.Xml.XmlElement))));
                                a_4[ca_4] = ((global::System.Xml.XmlElement)(ReadXmlNode(false)));
                                ca_4 = (ca_4 + 1);
                            }
                        }
                    }
                }
                else {
                    // Only non-element nodes reach UnknownNode here. Every element has already
                    // been consumed by one of the branches above.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:OutputTokensAvailable, http://www.onvif.org/ver10/schema:SendPrimacyOptions, http://www.onvif.org/ver10/schema:OutputLevelRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // The final assignments replace the earlier ones with the arrays filled from the child
            // loop, trimmed to their counts.
            o.OutputTokensAvailable = ((string[])(ShrinkArray(a_0, ca_0, typeof(string), true)));
            o.SendPrimacyOptions = ((string[])(ShrinkArray(a_1, ca_1, typeof(string), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads Min and Max in either order. Each value is accepted once; a repeat, or any other
        /// child, goes to UnknownNode. Attributes are not stored.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.IntRange Read2_IntRange(bool isNullable, bool checkType) {
            global::System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if (((!object.ReferenceEquals(xsiType.Name, id10_IntRange)) 
                            || (!object.ReferenceEquals(xsiType.Namespace, id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.IntRange o = new global::Ion.Services.Web.OnVif.Common.IntRange();
            bool[] paramsRead = new bool[2];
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
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (object.ReferenceEquals(Reader.LocalName, id11_Min) 
                                && object.ReferenceEquals(Reader.NamespaceURI, id6_Item)))) {
                        // XmlConvert.ToInt32 throws on text that is not a valid 32-bit integer,
                        // for example 1.5 or a value above Int32.MaxValue. That exception aborts
                        // the whole read.
                        o.Min = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && (object.ReferenceEquals(Reader.LocalName, id12_Max) 
                                    && object.ReferenceEquals(Reader.NamespaceURI, id6_Item)))) {
                            o.Max = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// NameTable.Add returns the table's single shared instance for each string. This is what
        /// makes the reference comparisons in the Read methods work for names read from the same
        /// reader.
        /// </summary>
        protected override void InitIDs() {
            id12_Max = Reader.NameTable.Add("Max");
            id9_OutputLevelRange = Reader.NameTable.Add("OutputLevelRange");
            id1_Item = Reader.NameTable.Add("GetAudioOutputConfigurationOptionsResponse");
            id7_OutputTokensAvailable = Reader.NameTable.Add("OutputTokensAvailable");
            id5_Item = Reader.NameTable.Add("AudioOutputConfigurationOptions");
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id8_SendPrimacyOptions = Reader.NameTable.Add("SendPrimacyOptions");
            id3_Item = Reader.NameTable.Add("");
            id4_Options = Reader.NameTable.Add("Options");
            id10_IntRange = Reader.NameTable.Add("IntRange");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/media/wsdl");
            id11_Min = Reader.NameTable.Add("Min");
        }
    }
    
    /// <summary>
    /// Ties XmlSerializer to this file's reader and writer pair. Each serialize or deserialize call
    /// gets a fresh instance of the matching class.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioOutputConfigurationOptionsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioOutputConfigurationOptionsResponse();
        }
    }
    
    public sealed class GetAudioOutputConfigurationOptionsResponseSerializer : XmlSerializer1 {
        /// <summary>
        /// Reports true only when the reader is positioned on a response start element in the ONVIF
        /// media namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetAudioOutputConfigurationOptionsResponse", "http://www.onvif.org/ver20/media/wsdl");
        }
        
        /// <summary>
        /// The casts in Serialize and Deserialize assume the writer and reader came from
        /// CreateWriter and CreateReader; a different subclass throws InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioOutputConfigurationOptionsResponse)(writer)).Write5_Item(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioOutputConfigurationOptionsResponse)(reader)).Read5_Item();
        }
    }
    
    /// <summary>
    /// Gives the serialization infrastructure access to this mapping by lookup key, in place of
    /// building a new mapping at run time.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Reader and Writer return a new instance on each access, so no reading or writing state
        /// is shared between callers.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioOutputConfigurationOptionsResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioOutputConfigurationOptionsResponse();
            }
        }
        
        /// <summary>
        /// The key joins the type name, namespace and a False flag with colons. The same key is
        /// used in ReadMethods, WriteMethods and TypedSerializers, so they must stay identical for
        /// lookups to agree.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:", "Read5_Item");
                    // The table is built once and cached in the field. The second null check keeps
                    // a table that is already stored from being replaced.
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:", "Write5_Item");
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Caches one serializer instance per key, which is unlike GetSerializer below.
        /// </summary>
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse:http://www.onvif.org/ver20/media/wsdl::False:", new GetAudioOutputConfigurationOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact response type is accepted; derived types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the exact response type, and null for every other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media2.GetAudioOutputConfigurationOptionsResponse))) {
                return new GetAudioOutputConfigurationOptionsResponseSerializer();
            }
            return null;
        }
    }
}
