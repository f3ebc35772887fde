/*
 * Reads the media service's GetAudioEncoderConfigurationOptionsResponse from XML and plugs that
 * reader into the XmlSerializer machinery. Read6_Item checks the root element and calls
 * Read5_Item, which reads a single Options element through Read4_Item. Read4_Item collects each
 * nested Options entry through Read3_Item, and Read3_Item reads the encoding, the bitrate and
 * sample-rate lists, and any extra elements and attributes. All name checks compare by reference
 * against strings InitIDs puts in the reader's name table. The serializer class sends Serialize
 * and Deserialize to the writer and reader, and XmlSerializerContract maps the response type to
 * that serializer and to the entry method names.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioEncoderConfigurationOptionsResponse {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    public class XmlSerializationReaderGetAudioEncoderConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// These fields hold name-table strings set in InitIDs. Every name check in this reader
        /// compares against them by reference.
        /// </summary>
        private string id10_Items;
        
        private string id2_Item;
        
        private string id7_Item;
        
        private string id9_BitrateList;
        
        private string id11_SampleRateList;
        
        private string id8_Encoding;
        
        private string id3_Item;
        
        private string id1_Item;
        
        private string id6_Item;
        
        private string id4_Options;
        
        private string id5_Item;
        
        /// <summary>
        /// Reads the document root. The response element in the media wsdl namespace is parsed, and
        /// any other element throws. A non-element at the content position goes to UnknownNode and
        /// null is returned.
        /// </summary>
        public object Read6_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_Item) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read5_Item(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver10/media/wsdl:GetAudioEncoderConfigurationOptionsResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Reads the response element. Its only recognised child is one Options element in the
        /// media wsdl namespace. If the element is empty or has no such child, o.Options is never
        /// assigned.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse Read5_Item(
                    bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id3_Item)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id2_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse o = new Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse();
            bool[] paramsRead = new bool[1];
            // The response has no attributes of its own, so every attribute except a namespace
            // declaration goes to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations = 0;
            int readerCount = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // paramsRead[0] lets the first Options element win. A second Options element
                    // fails this test and goes to UnknownNode instead of replacing the first.
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id4_Options) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // The flags are false, so no xsi:nil or xsi:type handling happens at this
                        // level.
                        o.Options = this.Read4_Item(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Options");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Options");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations, ref readerCount);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads AudioEncoderConfigurationOptions. This type has no named attributes, so every
        /// non-xmlns attribute is kept in AnyAttr. Each child Options element in the schema
        /// namespace adds one AudioEncoderConfigurationOption.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOptions Read4_Item(
                    bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id5_Item)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id6_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOptions o = new Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOptions();
            Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption[] a_0_0 = null;
            int a_0_0_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int a_1_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode turns the current attribute into an XmlAttribute node so
                    // it can be stored in AnyAttr.
                    System.Xml.XmlAttribute anyAttr1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(anyAttr1);
                    a_1 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_1, a_1_0, typeof(System.Xml.XmlAttribute))));
                    a_1[a_1_0++] = anyAttr1;
                }
            }
            // Both arrays are stored before the empty-element check. With no entries, ShrinkArray
            // with isNullable true leaves them null, so a self-closing Options element yields an
            // object whose Options is null, not empty.
            o.Options = ((Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption[])(ShrinkArray(a_0_0, a_0_0_0, typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, a_1_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.Options = ((Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption[])(ShrinkArray(a_0_0, a_0_0_0, typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, a_1_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Here Options is matched in the schema namespace, unlike the outer Options in
                    // the media wsdl namespace. There is no single-use flag, so three such
                    // children give an array of three once ShrinkArray trims the buffer after the
                    // loop.
                    if (((object)(Reader.LocalName) == (object)(this.id4_Options) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                        a_0_0 = ((Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption[])(EnsureArrayIndex(a_0_0, a_0_0_0, typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption))));
                        a_0_0[a_0_0_0++] = this.Read3_Item(false, false);
                    }
                    else {
                        // Other elements are reported but not stored, because this type has no Any
                        // array.
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Options");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Options");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.Options = ((Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption[])(ShrinkArray(a_0_0, a_0_0_0, typeof(Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, a_1_0, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one AudioEncoderConfigurationOption. It keeps four buffer and count pairs:
        /// bitrates (a_2), sample rates (a_3), extra elements (a_4) and extra attributes (a_5).
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption Read3_Item(
                    bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((xsiType == null) 
                            || (((object)(xsiType.Name) == (object)(this.id7_Item)) 
                            && ((object)(xsiType.Namespace) == (object)(this.id6_Item))))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption o = new Ion.Services.Web.OnVif.Common.AudioEncoderConfigurationOption();
            int[] a_2 = null;
            int a_2_0 = 0;
            int[] a_3 = null;
            int a_3_0 = 0;
            System.Xml.XmlElement[] a_4 = null;
            int a_4_0 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int a_5_0 = 0;
            bool[] paramsRead = new bool[5];
            // The option has no named attributes, so every non-xmlns attribute is appended to
            // AnyAttr.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr2 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(anyAttr2);
                    a_5 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_5, a_5_0, typeof(System.Xml.XmlAttribute))));
                    a_5[a_5_0++] = anyAttr2;
                }
            }
            // All four properties are first set from their buffers. No child has been read yet, so
            // both lists and Any start as null and change only if their elements appear.
            o.BitrateList = ((int[])(ShrinkArray(a_2, a_2_0, typeof(int), true)));
            o.SampleRateList = ((int[])(ShrinkArray(a_3, a_3_0, typeof(int), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, a_4_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, a_5_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing option returns with Encoding never assigned and both lists null.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, a_5_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, a_4_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first Encoding element is taken. A second Encoding fails this test,
                    // matches neither list name and ends up in Any.
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id8_Encoding) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // The element text is converted by Read1_AudioEncoding, which throws on
                        // any value outside its three names.
                        o.Encoding = this.Read1_AudioEncoding(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else {
                        // BitrateList has no single-use flag. Every BitrateList element is parsed,
                        // and the array from the last one replaces any earlier array.
                        if (((object)(Reader.LocalName) == (object)(this.id9_BitrateList) 
                                    && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                            // ReadNull consumes an element marked xsi:nil="true" and returns true.
                            // In that case BitrateList keeps the value it already had.
                            if (!ReadNull()) {
                                int[] a_2_0_0 = null;
                                int a_2_0_0_0 = 0;
                                // A self-closing BitrateList reads no items. Because the
                                // ShrinkArray call below passes isNullable false, it produces an
                                // empty array rather than null.
                                if ((Reader.IsEmptyElement == true)) {
                                    Reader.Skip();
                                }
                                else {
                                    Reader.ReadStartElement();
                                    Reader.MoveToContent();
                                    int whileIterations3 = 0;
                                    int readerCount3 = ReaderCount;
                                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                            if (((object)(Reader.LocalName) == (object)(this.id10_Items) 
                                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                                a_2_0_0 = ((int[])(EnsureArrayIndex(a_2_0_0, a_2_0_0_0, typeof(int))));
                                                // Each Items child adds one Int32: two children
                                                // holding 32000 and 64000 give [32000, 64000].
                                                // Non-integer text makes XmlConvert.ToInt32 throw.
                                                a_2_0_0[a_2_0_0_0++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                            }
                                            else {
                                                // Other elements inside the list are reported with a
                                                // null object and are not stored.
                                                this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                            }
                                        }
                                        else {
                                            this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                        }
                                        Reader.MoveToContent();
                                        CheckReaderCount(ref whileIterations3, ref readerCount3);
                                    }
                                    // Consumes the BitrateList closing tag so the outer loop
                                    // continues with the next sibling.
                                    ReadEndElement();
                                }
                                o.BitrateList = ((int[])(ShrinkArray(a_2_0_0, a_2_0_0_0, typeof(int), false)));
                            }
                        }
                        else {
                            // SampleRateList follows the same rules as BitrateList: no single-use
                            // flag, the last element wins, nil keeps the previous value, and an
                            // empty element gives an empty array.
                            if (((object)(Reader.LocalName) == (object)(this.id11_SampleRateList) 
                                        && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                if (!ReadNull()) {
                                    int[] a_3_0_0 = null;
                                    int a_3_0_0_0 = 0;
                                    if ((Reader.IsEmptyElement == true)) {
                                        Reader.Skip();
                                    }
                                    else {
                                        Reader.ReadStartElement();
                                        Reader.MoveToContent();
                                        int whileIterations4 = 0;
                                        int readerCount4 = ReaderCount;
                                        while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                                    && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                                if (((object)(Reader.LocalName) == (object)(this.id10_Items) 
                                                            && (object)(Reader.NamespaceURI) == (object)(this.id6_Item))) {
                                                    a_3_0_0 = ((int[])(EnsureArrayIndex(a_3_0_0, a_3_0_0_0, typeof(int))));
                                                    // Same as the bitrate items: one Int32 per Items
                                                    // child, and XmlConvert.ToInt32 throws on text that
                                                    // is not an integer.
                                                    a_3_0_0[a_3_0_0_0++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                                }
                                                else {
                                                    this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                                }
                                            }
                                            else {
                                                this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                            }
                                            Reader.MoveToContent();
                                            CheckReaderCount(ref whileIterations4, ref readerCount4);
                                        }
                                        ReadEndElement();
                                    }
                                    // isNullable false means a SampleRateList with no Items
                                    // children still produces an empty array, not null.
                                    o.SampleRateList = ((int[])(ShrinkArray(a_3_0_0, a_3_0_0_0, typeof(int), false)));
                                }
                            }
                            else {
                                // Anything unmatched, including a repeated Encoding, is kept as a
                                // raw XmlElement in Any.
                                a_4 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_4, a_4_0, typeof(System.Xml.XmlElement))));
                                a_4[a_4_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                            }
                        }
                    }
                }
                else {
                    // Text and other non-element nodes between children go to UnknownNode,
                    // together with the names of the expected elements.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:BitrateList, " +
                            "http://www.onvif.org/ver10/schema:SampleRateList");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Trims the attribute and element buffers to their counts; for example, a count of 2
            // gives arrays of length 2. Then consumes the option's closing tag.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, a_5_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, a_4_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Maps element text to AudioEncoding by exact, case-sensitive match. "G726" gives G726,
        /// while "g726", text with surrounding spaces or any other value throws
        /// CreateUnknownConstantException.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioEncoding Read1_AudioEncoding(string s) {
            switch (s) {
                case "G711":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.G711;
                case "G726":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.G726;
                case "AAC":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.AAC;
                default:
                    throw this.CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.AudioEncoding));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace the reader compares against to its name table and keeps
        /// the returned instances. The reference comparisons in the Read methods depend on this.
        /// The order of the Add calls does not matter.
        /// </summary>
        protected override void InitIDs() {
            id10_Items = Reader.NameTable.Add("Items");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            id7_Item = Reader.NameTable.Add("AudioEncoderConfigurationOption");
            id9_BitrateList = Reader.NameTable.Add("BitrateList");
            id11_SampleRateList = Reader.NameTable.Add("SampleRateList");
            id8_Encoding = Reader.NameTable.Add("Encoding");
            id3_Item = Reader.NameTable.Add("");
            id1_Item = Reader.NameTable.Add("GetAudioEncoderConfigurationOptionsResponse");
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id4_Options = Reader.NameTable.Add("Options");
            id5_Item = Reader.NameTable.Add("AudioEncoderConfigurationOptions");
        }
    }
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Each call returns a new reader, so separate deserializations share no state.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioEncoderConfigurationOptionsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioEncoderConfigurationOptionsResponse();
        }
    }
    
    /// <remarks/>
    public sealed class GetAudioEncoderConfigurationOptionsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement first moves past whitespace and other non-content nodes. It then requires
        /// the response element name in the media wsdl namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetAudioEncoderConfigurationOptionsResponse", "http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The writer passed in must be the matching writer type, because the cast throws for any
        /// other type.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioEncoderConfigurationOptionsResponse)(writer)).Write6_Item(objectToSerialize);
        }
        
        /// <summary>
        /// Deserialize casts the reader to this file's reader type and returns whatever Read6_Item
        /// returns.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioEncoderConfigurationOptionsResponse)(reader)).Read6_Item();
        }
    }
    
    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// These three tables are built lazily on first access by their properties below.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;

        private System.Collections.Hashtable writeMethods = null;

        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access creates a new reader instance; nothing is cached.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioEncoderConfigurationOptionsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioEncoderConfigurationOptionsResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local and stored in the field only after it is
                // complete, and only if the field is still empty. A table that has already been
                // returned is therefore not replaced.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key combines the response type's full name with its namespace. The same
                    // key is used in the read, write and serializer tables.
                    _tmp.Add("Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse:http://www.onvif.org/ver10/" +
                            "media/wsdl::False:", "Read6_Item");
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
                    System.Collections.Hashtable _tmp1 = new System.Collections.Hashtable();
                    _tmp1.Add("Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse:http://www.onvif.org/ver10/" +
                            "media/wsdl::False:", "Write6_Item");
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp1;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp2 = new System.Collections.Hashtable();
                    _tmp2.Add("Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse:http://www.onvif.org/ver10/" +
                            "media/wsdl::False:", new GetAudioEncoderConfigurationOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp2;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// The check is exact type equality, so a subclass of the response type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the exact response type and null for any other type,
        /// including subclasses.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioEncoderConfigurationOptionsResponse))) {
                return new GetAudioEncoderConfigurationOptionsResponseSerializer();
            }
            return null;
        }
    }
}
