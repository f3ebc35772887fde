/*
 * Reads and writes an Ion.Services.Core.Data.AttributedAnyType as a ProblemHeader element in the
 * WS-Addressing 2004/08 namespace, using the XmlSerializationReader and XmlSerializationWriter
 * model behind XmlSerializer. AttributedAnyTypeSerializer routes Serialize and Deserialize to
 * Write3_ProblemHeader and Read3_ProblemHeader, which delegate to the Write2 and Read2 workers.
 * XmlSerializer1 gives it a new reader or writer for each call. Wildcard attributes map to AnyAttr
 * and the child element maps to Any. XmlSerializerContract publishes the same methods and
 * serializer under one shared key so the serializer infrastructure can find them by type.
 */
namespace Ion.Services.Core.Data.Serializers.AttributedAnyType {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationWriterAttributedAnyType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point for a whole document. A null object yields an empty ProblemHeader element
        /// rather than an xsi:nil one. Any other object is written with needType false, so its
        /// runtime type must be exactly AttributedAnyType.
        /// </summary>
        public void Write3_ProblemHeader(object o)
        {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("ProblemHeader", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                return;
            }
            // Marks the next start element as the document's top-level element before it is
            // written.
            this.TopLevelElement();
            this.Write2_AttributedAnyType("ProblemHeader", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((Ion.Services.Core.Data.AttributedAnyType)(o)), false, false);
        }
        
        private void Write2_AttributedAnyType(string n, string ns, Ion.Services.Core.Data.AttributedAnyType o, bool isNullable, bool needType)
        {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // No xsi:type is written on this path, so a subclass could not be told apart when read
            // back; any object whose runtime type is not exactly AttributedAnyType is rejected.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Core.Data.AttributedAnyType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            // Passing o makes the writer record the object to detect circular references while its
            // element is open; WriteEndElement(o) at the end releases it, so the two calls must
            // stay paired.
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType("AttributedAnyType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            }
            // Attributes must be written while the start tag is still open, before any content; a
            // null AnyAttr writes none.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                int ia = 0;
                for (ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[ia]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            if (((o.Any != null) 
                        || (o.Any == null))) {
                // Writes the Any element as it stands; with isNullable false, a null Any writes
                // nothing and leaves an element that carries attributes only.
                this.WriteElementLiteral(o.Any, "", null, false, true);
            }
            else {
                throw this.CreateInvalidAnyTypeException(o.Any);
            }
            this.WriteEndElement(o);
        }
        
        /// <summary>
        /// Nothing to register, since this writer handles only the one literal type.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Reader counterpart of the writer above; InitIDs must have filled the id fields before
    /// Read3_ProblemHeader runs, or no name will match.
    /// </summary>
    public class XmlSerializationReaderAttributedAnyType : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Atomized strings set in InitIDs; the Read methods compare reader names to them by
        /// reference instead of by value.
        /// </summary>
        string id1_ProblemHeader;
        string id3_AttributedAnyType;
        string id2_Item;
        
        public object Read3_ProblemHeader() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference comparison works because the reader returns LocalName and NamespaceURI
                // atomized through the same name table the ids were added to.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_ProblemHeader) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read2_AttributedAnyType(false, false);
                }
                else {
                    // An element with another name or namespace is an error, not something to
                    // skip.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node, such as end of input, goes to UnknownNode, and the method
                // returns null.
                this.UnknownNode(null, "http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeader");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Read3_ProblemHeader calls this with both flags false, so the xsi:nil and xsi:type checks
        /// are skipped on that path.
        /// </summary>
        private Ion.Services.Core.Data.AttributedAnyType Read2_AttributedAnyType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_AttributedAnyType)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Core.Data.AttributedAnyType o = new Ion.Services.Core.Data.AttributedAnyType();
            System.Xml.XmlAttribute[] aA = null;
            int lA = 0;
            System.Xml.XmlAttribute attr;
            // Collects every attribute except namespace declarations, each turned into an
            // XmlAttribute by the serializer's document.
            while (this.Reader.MoveToNextAttribute()) {
                if (!(this.IsXmlnsAttribute(this.Reader.Name))) {
                    attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    // EnsureArrayIndex grows the buffer when lA reaches its length, and
                    // ShrinkArray later cuts it to lA. Three attributes give a three-element
                    // AnyAttr; with none, AnyAttr stays null because isNullable is true.
                    aA = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(aA, lA, typeof(System.Xml.XmlAttribute))));
                    aA[lA++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(aA, lA, typeof(System.Xml.XmlAttribute), true)));
            // Moves from the last attribute back to the element node, which IsEmptyElement needs.
            this.Reader.MoveToElement();
            // A self-closing element has no content, so Any stays unset and the reader moves past
            // the element.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(aA, lA, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount fails if an iteration does not advance the reader, which stops an
            // endless loop on malformed input.
            int readerCount0 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child element replaces the one before it, so with two children only the
                    // second ends up in Any.
                    o.Any = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text, comments and other non-element content go to UnknownNode rather than
                    // being stored.
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(aA, lA, typeof(System.Xml.XmlAttribute), true)));
            // Consumes the closing tag so the reader sits just after this element.
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name to the reader's table once; the returned instances are the ones the Read
        /// methods compare by reference.
        /// </summary>
        protected override void InitIDs() {
            this.id1_ProblemHeader = this.Reader.NameTable.Add("ProblemHeader");
            this.id3_AttributedAnyType = this.Reader.NameTable.Add("AttributedAnyType");
            this.id2_Item = this.Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }
    }
    
    /// <summary>
    /// Ties XmlSerializer's CreateReader and CreateWriter to this file's reader and writer; each
    /// call returns a new instance, so no state is shared between operations.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderAttributedAnyType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterAttributedAnyType();
        }
    }
    
    public sealed class AttributedAnyTypeSerializer : XmlSerializer1 {

        /// <summary>
        /// IsStartElement first moves past whitespace and comments, then checks both the name and
        /// the namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("ProblemHeader", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
        }

        /// <summary>
        /// The writer passed in comes from CreateWriter, which is why the cast holds.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterAttributedAnyType)(writer)).Write3_ProblemHeader(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderAttributedAnyType)(reader)).Read3_ProblemHeader();
        }
    }
    
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderAttributedAnyType();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterAttributedAnyType();
            }
        }
        
        /// <summary>
        /// Built on first read and reused after that. The key joins the type name, namespace,
        /// element name and a False flag. The same key appears in all three tables, linking
        /// Read3_ProblemHeader, Write3_ProblemHeader and AttributedAnyTypeSerializer.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Core.Data.AttributedAnyType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeader:False:"] = "Read3_ProblemHeader";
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
                    _tmp[@"Ion.Services.Core.Data.AttributedAnyType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeader:False:"] = "Write3_ProblemHeader";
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
                    _tmp.Add("Ion.Services.Core.Data.AttributedAnyType:http://schemas.xmlsoap.org/ws/2004/08/addressing:ProblemHeader:False:", new AttributedAnyTypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.AttributedAnyType))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for AttributedAnyType and null for any other type, in line with
        /// CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.AttributedAnyType))) {
                return new AttributedAnyTypeSerializer();
            }
            return null;
        }
    }
}
