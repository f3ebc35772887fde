/*
 * Reads and writes an AttributedQNameType as a ProblemHeaderQName element in the WS-Addressing
 * namespace. The element's text is a qualified name, and its non-xmlns attributes are kept as raw
 * XmlAttribute objects. The writer emits the attributes and then the name text; the reader
 * collects the attributes and then parses the text back into an XmlQualifiedName.
 * AttributedQNameTypeSerializer plugs this pair into XmlSerializer through the abstract base's
 * CreateReader and CreateWriter. XmlSerializerContract exposes the same reader, writer and
 * serializer under one mapping key, and accepts only the exact type AttributedQNameType.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.AttributedQNameType {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterAttributedQNameType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null object produces an empty ProblemHeaderQName tag. Any other object is cast, so an
        /// argument that is not an AttributedQNameType throws InvalidCastException here.
        /// </summary>
        public void Write3_ProblemHeaderQName(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag("ProblemHeaderQName", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                return;
            }
            TopLevelElement();
            Write2_AttributedQNameType("ProblemHeaderQName", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Framework.Data.AttributedQNameType)(o)), false, false);
        }
        
        /// <summary>
        /// With needType false, a subclass of AttributedQNameType is rejected through
        /// CreateUnknownTypeException. With needType true, an xsi:type attribute naming
        /// AttributedQNameType is written instead.
        /// </summary>
        void Write2_AttributedQNameType(string n, string ns, global::Ion.Framework.Data.AttributedQNameType o, bool isNullable, bool needType) {
            if ((object)(o) == null) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (!needType) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Framework.Data.AttributedQNameType))) {
                    throw CreateUnknownTypeException(o);
                }
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("AttributedQNameType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            // Attributes are written before the text value, because an XmlWriter accepts
            // attributes only while the start tag is still open.
            System.Xml.XmlAttribute[] a = o.AnyAttr;
            if (a != null) {
                for (int i = 0; i < a.Length; i++) {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, o);
                }
            }
            // A null Value leaves the element without text. Otherwise FromXmlQualifiedName renders
            // the name as prefix:local, using the prefix bound to its namespace. For example, name
            // Fault in a namespace bound to a is written as a:Fault.
            if (((object)(o.Value) != null)) {
                WriteValue(FromXmlQualifiedName(((System.Xml.XmlQualifiedName)(o.Value))));
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Compares element and type names by object reference against strings that InitIDs stores in
    /// the reader's NameTable. The id fields must therefore be filled before any Read method runs.
    /// </summary>
    public class XmlSerializationReaderAttributedQNameType : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// The WS-Addressing namespace string, atomized once. It is shared by the element-name
        /// check and the xsi:type check.
        /// </summary>
        private string id2_Item;
        
        private string id3_AttributedQNameType;
        
        private string id1_ProblemHeaderQName;

        /// <summary>
        /// Moves to the first content node. An element other than ProblemHeaderQName in the
        /// expected namespace throws. A non-element node goes to UnknownNode, and the method then
        /// returns null.
        /// </summary>
        public object Read3_ProblemHeaderQName() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference equality matches here only because LocalName and NamespaceURI come
                // from the same NameTable that atomized the id strings.
                if (((object)Reader.LocalName == (object)id1_ProblemHeaderQName) 
                            && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read2_AttributedQNameType(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeaderQName");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// The entry point calls this with both flags false, so no xsi:nil or xsi:type attribute is
        /// read on that path.
        /// </summary>
        global::Ion.Framework.Data.AttributedQNameType Read2_AttributedQNameType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                // A missing xsi:type is accepted. A present one must name AttributedQNameType in
                // the WS-Addressing namespace, or reading throws.
                if (((object)(xsiType) == null) 
                            || ((object)xsiType.Name == (object)id3_AttributedQNameType) 
                            && ((object)xsiType.Namespace == (object)id2_Item)) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }

            if (isNull) return null;

            global::Ion.Framework.Data.AttributedQNameType o;
            o = new global::Ion.Framework.Data.AttributedQNameType();
            global::System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            // Every attribute except xmlns declarations is read into the serializer's Document as
            // an XmlAttribute and appended. EnsureArrayIndex grows the buffer as ca_0 advances.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_0 = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }
            // ShrinkArray trims the buffer to ca_0 entries. With no attributes, a_0 stays null,
            // and the true argument makes AnyAttr null rather than an empty array.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true)));
            // Moves the reader from the last attribute back to the element, so IsEmptyElement and
            // ReadStartElement see the element node.
            Reader.MoveToElement();
            // A self-closing element such as <ProblemHeaderQName/> yields an object with its
            // attributes but no Value.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters track the reader's progress across loop passes for CheckReaderCount.
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Child elements are not part of this type. They go to UnknownNode with the
                // object, and the loop continues with the next node.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else {
                    if ((((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                                || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) 
                                || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace)) 
                                || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)) {
                        // The collected text is resolved through the reader's in-scope namespaces.
                        // For example, a:Fault with a bound to namespace N becomes
                        // XmlQualifiedName("Fault", N). If several text runs are read, each
                        // assignment replaces the previous Value.
                        o.Value = ToXmlQualifiedName(Reader.ReadString());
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
        /// Atomizes the three names in the reader's NameTable so the reference comparisons above
        /// can match.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
            id3_AttributedQNameType = Reader.NameTable.Add("AttributedQNameType");
            id1_ProblemHeaderQName = Reader.NameTable.Add("ProblemHeaderQName");
        }
    }
    
    /// <summary>
    /// Abstract base that pairs XmlSerializer with this namespace's reader and writer. The sealed
    /// serializer below supplies the element-specific calls.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderAttributedQNameType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterAttributedQNameType();
        }
    }
    
    public sealed class AttributedQNameTypeSerializer : XmlSerializer1 {
        /// <summary>
        /// Returns true only when the reader is at a ProblemHeaderQName start element in the
        /// WS-Addressing namespace. IsStartElement moves the reader to content first.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("ProblemHeaderQName", @"http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }

        /// <summary>
        /// The cast expects the writer built by CreateWriter. Any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterAttributedQNameType)(writer)).Write3_ProblemHeaderQName(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderAttributedQNameType)(reader)).Read3_ProblemHeaderQName();
        }
    }
    
    /// <summary>
    /// Exposes this namespace's reader, writer and serializer through XmlSerializerImplementation.
    /// Each table uses one key made of the type name, namespace, element name and a False flag.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access returns a new reader, so no parse state carries over between uses.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderAttributedQNameType();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterAttributedQNameType();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is built on first access. The inner check keeps a table that was
                // already stored, so callers keep seeing one instance once it is set.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Framework.Data.AttributedQNameType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeaderQName:False:"] = "Read3_ProblemHeaderQName";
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
                    _tmp["Ion.Framework.Data.AttributedQNameType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeaderQName:False:"] = "Write3_ProblemHeaderQName";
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
                    // A freshly created table cannot already hold this key, so Add cannot hit a
                    // duplicate here.
                    _tmp.Add("Ion.Framework.Data.AttributedQNameType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeaderQName:False:", new AttributedQNameTypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Requires an exact type match, so a class derived from AttributedQNameType gets false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Framework.Data.AttributedQNameType))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call, or null for any other type, including subclasses.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
            if ((type == typeof(global::Ion.Framework.Data.AttributedQNameType))) {
                return new AttributedQNameTypeSerializer();
            }
            return null;
        }
    }
}
