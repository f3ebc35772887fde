/*
 * Reads and writes an AttributedUnsignedLongType as a RetryAfter element in the WS-Addressing
 * namespace. The element's text is an unsigned 64-bit number, and its non-xmlns attributes are
 * kept as raw XmlAttribute objects. The writer emits the attributes and then the number. The
 * reader gathers the attributes and parses the text with XmlConvert.
 * AttributedUnsignedLongTypeSerializer links this pair to XmlSerializer through its abstract base,
 * and XmlSerializerContract publishes them under one mapping key for the exact type only.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.AttributedUnsignedLongType {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterAttributedUnsignedLongType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null object produces an empty RetryAfter tag. Any other object is cast, so an argument
        /// of another type throws InvalidCastException.
        /// </summary>
        public void Write3_RetryAfter(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag("RetryAfter", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                return;
            }
            TopLevelElement();
            Write2_AttributedUnsignedLongType("RetryAfter", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.AttributedUnsignedLongType)(o)), false, false);
        }
        
        /// <summary>
        /// With needType false, a subclass of AttributedUnsignedLongType throws through
        /// CreateUnknownTypeException. With needType true, an xsi:type naming the class is written
        /// instead.
        /// </summary>
        void Write2_AttributedUnsignedLongType(string n, string ns, global::Ion.Framework.Data.AttributedUnsignedLongType o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Framework.Data.AttributedUnsignedLongType))) {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("AttributedUnsignedLongType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            // Extra attributes go onto the still-open start tag before any text is written.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null) {
                for (int i = 0; i < a.Length; i++) {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            // For every non-null object the number is written in invariant decimal form. For
            // example, 30 becomes "30" and ulong.MaxValue becomes "18446744073709551615".
            WriteValue(System.Xml.XmlConvert.ToString(((ulong)(o.Value))));
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Compares names by object reference with strings that InitIDs atomizes in the reader's
    /// NameTable. Those fields must be set before reading starts.
    /// </summary>
    public class XmlSerializationReaderAttributedUnsignedLongType : System.Xml.Serialization.XmlSerializationReader {
        
        private string id1_RetryAfter;
        
        private string id3_AttributedUnsignedLongType;
        
        /// <summary>
        /// The WS-Addressing namespace string, used by both the element-name check and the xsi:type
        /// check.
        /// </summary>
        private string id2_Item;

        /// <summary>
        /// Moves to the first content node. A RetryAfter element in the expected namespace is
        /// parsed, and any other element throws. A non-element node goes to UnknownNode, and null
        /// is returned.
        /// </summary>
        public object Read3_RetryAfter() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference equality succeeds only because the reader and InitIDs share the same
                // NameTable.
                if (((object)Reader.LocalName == (object)id1_RetryAfter) 
                            && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read2_AttributedUnsignedLongType(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:RetryAfter");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// The entry point passes both flags as false, so xsi:nil and xsi:type are not read on that
        /// path.
        /// </summary>
        global::Ion.Framework.Data.AttributedUnsignedLongType Read2_AttributedUnsignedLongType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                // No xsi:type is accepted. A present one must be AttributedUnsignedLongType in the
                // WS-Addressing namespace, or reading throws.
                if (((object)(xsiType) == null) 
                            || ((object)xsiType.Name == (object)id3_AttributedUnsignedLongType) 
                            && ((object)xsiType.Namespace == (object)id2_Item)) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }

            if (isNull) return null;

            global::Ion.Framework.Data.AttributedUnsignedLongType o;
            o = new global::Ion.Framework.Data.AttributedUnsignedLongType();
            global::System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            // Each non-xmlns attribute is materialized through the serializer's Document and
            // appended. EnsureArrayIndex enlarges the buffer when ca_0 reaches its length.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_0 = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }
            // Trims the buffer to ca_0 entries. When no attributes were read, a_0 is still null
            // and AnyAttr stays null.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true)));
            // Moves back from the attributes to the element node before its emptiness is tested.
            Reader.MoveToElement();
            // For an element like <RetryAfter/>, Value is not assigned and only the attributes are
            // kept.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters track the reader's progress between loop passes for CheckReaderCount.
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Nested elements do not belong to this type. They are handed to UnknownNode, and
                // reading continues.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else {
                    if ((((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                                || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) 
                                || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace)) 
                                || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)) {
                        // Parses the text as an unsigned integer, so "120" gives 120. Text such as
                        // "-5", "abc" or a value above ulong.MaxValue makes XmlConvert.ToUInt64
                        // throw. A later text run would replace an earlier value.
                        o.Value = System.Xml.XmlConvert.ToUInt64(Reader.ReadString());
                    }
                    else {
                        UnknownNode(((object)(o)), "");
                    }
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds the three names to the reader's NameTable so that later reference comparisons can
        /// match.
        /// </summary>
        protected override void InitIDs() {
            id1_RetryAfter = Reader.NameTable.Add("RetryAfter");
            id3_AttributedUnsignedLongType = Reader.NameTable.Add("AttributedUnsignedLongType");
            id2_Item = Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }
    }
    
    /// <summary>
    /// Abstract base that links XmlSerializer to this namespace's RetryAfter reader and writer.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderAttributedUnsignedLongType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterAttributedUnsignedLongType();
        }
    }
    
    public sealed class AttributedUnsignedLongTypeSerializer : XmlSerializer1 {
        /// <summary>
        /// Returns true only at a RetryAfter start element in the WS-Addressing namespace. The
        /// reader first moves to content.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("RetryAfter", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }

        /// <summary>
        /// The cast assumes CreateWriter produced the writer. Any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterAttributedUnsignedLongType)(writer)).Write3_RetryAfter(objectToSerialize);
        }
        
        /// <summary>
        /// The cast assumes CreateReader produced the reader, and the result may be null when the
        /// input holds no element.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderAttributedUnsignedLongType)(reader)).Read3_RetryAfter();
        }
    }
    
    /// <summary>
    /// Publishes this namespace's reader, writer and serializer through
    /// XmlSerializerImplementation. All three tables share one key built from the type name,
    /// namespace, element name and a False flag.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// A new reader is built on each access, so readers never share parse state.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderAttributedUnsignedLongType();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterAttributedUnsignedLongType();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // Built on first access. The second null check keeps a table that was already
                // assigned, so the stored instance is not replaced.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Framework.Data.AttributedUnsignedLongType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RetryAfter:False:"] = "Read3_RetryAfter";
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
                    _tmp["Ion.Framework.Data.AttributedUnsignedLongType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RetryAfter:False:"] = "Write3_RetryAfter";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The table was just created, so this key cannot collide with an existing
                    // entry.
                    _tmp.Add("Ion.Framework.Data.AttributedUnsignedLongType:http://schemas.xmlsoap.org/ws/2004/08/addressing:RetryAfter:False:", new AttributedUnsignedLongTypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Requires an exact type match, so derived classes get false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Framework.Data.AttributedUnsignedLongType))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a fresh serializer on each call, or null for any other type.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
            if ((type == typeof(global::Ion.Framework.Data.AttributedUnsignedLongType))) {
                return new AttributedUnsignedLongTypeSerializer();
            }
            return null;
        }
    }
}
