/*
 * Reads and writes an Ion.Services.Core.Data.AttributedQNameType as a ProblemHeaderQName element
 * in the WS-Addressing 2004/08 namespace, holding a qualified name as text plus any wildcard
 * attributes. Write3_ProblemHeaderQName and Read3_ProblemHeaderQName are the document-level entry
 * points. Each hands the element to a Write2 or Read2 worker that moves attributes to or from
 * AnyAttr and converts the text to or from the XmlQualifiedName in Value.
 * AttributedQNameTypeSerializer calls the entry points on the instances XmlSerializer1 creates,
 * and XmlSerializerContract lists them under one key.
 */
namespace Ion.Services.Core.Data.Serializers.AttributedQNameType {
    using System.Xml.Serialization;

    public class XmlSerializationWriterAttributedQNameType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null argument gives an empty ProblemHeaderQName element; otherwise the object is cast
        /// and written without xsi:type.
        /// </summary>
        public void Write3_ProblemHeaderQName(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("ProblemHeaderQName", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                return;
            }
            this.TopLevelElement();
            this.Write2_AttributedQNameType("ProblemHeaderQName", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Services.Core.Data.AttributedQNameType)(o)), false, false);
        }
        
        /// <summary>
        /// Order matters here: the QName text is converted only after the attributes are written,
        /// so any namespace declaration the conversion adds still lands in the open start tag.
        /// </summary>
        private void Write2_AttributedQNameType(string n, string ns, Ion.Services.Core.Data.AttributedQNameType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // When no xsi:type will be emitted, the runtime type must match exactly; a derived
            // object throws.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Core.Data.AttributedQNameType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("AttributedQNameType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // FromXmlQualifiedName turns the name into prefix:local using a prefix already in
            // scope, and declares one on this element when none exists. For example, Action in the
            // addressing namespace, with wsa bound to it, becomes wsa:Action. A null Value leaves
            // the element without text.
            if ((o.Value != null)) {
                this.WriteValue(this.FromXmlQualifiedName(o.Value));
            }
            // Closing with o releases the object that WriteStartElement recorded.
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }

    /// <summary>
    /// Reader counterpart; its id fields must be filled by InitIDs before any Read method runs.
    /// </summary>
    public class XmlSerializationReaderAttributedQNameType : System.Xml.Serialization.XmlSerializationReader {

        /// <summary>
        /// Name-table atoms that the Read methods compare by reference.
        /// </summary>
        string id2_Item;
        string id3_AttributedQNameType;
        string id1_ProblemHeaderQName;

        public object Read3_ProblemHeaderQName() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Matches only when both the local name and the namespace are the very instances
                // stored as ids.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_ProblemHeaderQName) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read2_AttributedQNameType(false, false);
                }
                else {
                    // A start element with any other name or namespace is rejected.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Any other node kind goes to UnknownNode, and null is returned.
                this.UnknownNode(null, "http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeaderQName");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Read3_ProblemHeaderQName calls this only with both flags false, which skips the nil and
        /// type checks.
        /// </summary>
        private Ion.Services.Core.Data.AttributedQNameType Read2_AttributedQNameType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_AttributedQNameType)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Core.Data.AttributedQNameType o = new Ion.Services.Core.Data.AttributedQNameType();
            System.Xml.XmlAttribute[] aA = null;
            int lA = 0;
            System.Xml.XmlAttribute attr;
            // Namespace declarations are left out of AnyAttr but stay in the reader's scope, where
            // the QName text is later resolved against them.
            while (this.Reader.MoveToNextAttribute()) {
                if (!(this.IsXmlnsAttribute(this.Reader.Name))) {
                    attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    aA = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(aA, lA, typeof(System.Xml.XmlAttribute))));
                    aA[lA++] = attr;
                }
            }
            // Trimmed to the number of attributes read; with none, AnyAttr stays null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(aA, lA, typeof(System.Xml.XmlAttribute), true)));
            this.Reader.MoveToElement();
            // An empty element such as a self-closing ProblemHeaderQName returns with Value unset.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(aA, lA, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Child elements are not part of this type and go to UnknownNode.
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    // Any text-like node, whitespace included, starts the value; ReadString reads
                    // the text up to the next markup.
                    if (((this.Reader.NodeType == System.Xml.XmlNodeType.Text) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.CDATA) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                                || (this.Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))))) {
                        // ToXmlQualifiedName resolves the prefix against the namespaces in scope
                        // at the reader: wsa:Action, with wsa bound to the addressing namespace,
                        // gives the name Action in that namespace, and an unbound prefix throws.
                        o.Value = this.ToXmlQualifiedName(this.Reader.ReadString());
                    }
                    else {
                        this.UnknownNode(((object)(o)), "");
                    }
                }
                this.Reader.MoveToContent();
                // Fails if this pass left the reader where it was, so a node that is never
                // consumed cannot loop forever.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(aA, lA, typeof(System.Xml.XmlAttribute), true)));
            // Consumes the closing tag before returning the filled object.
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Filled once per reader; the order of the three calls does not matter, only that they run
        /// before reading.
        /// </summary>
        protected override void InitIDs() {
            this.id2_Item = this.Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
            this.id3_AttributedQNameType = this.Reader.NameTable.Add("AttributedQNameType");
            this.id1_ProblemHeaderQName = this.Reader.NameTable.Add("ProblemHeaderQName");
        }
    }

    /// <summary>
    /// A separate class from the XmlSerializer1 of the other namespaces, bound to the QName reader
    /// and writer.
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
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // True only when the reader, after skipping whitespace and comments, is on a
            // ProblemHeaderQName start tag in the addressing namespace.
            return xmlReader.IsStartElement("ProblemHeaderQName", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterAttributedQNameType)(writer)).Write3_ProblemHeaderQName(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderAttributedQNameType)(reader)).Read3_ProblemHeaderQName();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderAttributedQNameType();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterAttributedQNameType();
            }
        }
        
        /// <summary>
        /// Filled lazily on first access; the one key maps to Read3_ProblemHeaderQName and matches
        /// the keys in WriteMethods and TypedSerializers.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Core.Data.AttributedQNameType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeaderQName:False:"] = "Read3_ProblemHeaderQName";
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
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Core.Data.AttributedQNameType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeaderQName:False:"] = "Write3_ProblemHeaderQName";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Core.Data.AttributedQNameType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeaderQName:False:", new AttributedQNameTypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.AttributedQNameType))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for AttributedQNameType and null for every other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.AttributedQNameType))) {
                return new AttributedQNameTypeSerializer();
            }
            return null;
        }
    }
}
