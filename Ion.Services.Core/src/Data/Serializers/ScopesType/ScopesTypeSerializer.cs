/*
 * Converts a ScopesType to and from a Scopes element in the discovery schema namespace, with an
 * attribute called MatchBy, any other attributes, and text content. The writer class emits the
 * element and the reader class rebuilds the object. ScopesTypeSerializer connects both through the
 * XmlSerializer CreateReader, CreateWriter, Serialize and Deserialize overrides.
 * XmlSerializerContract maps the ScopesType key to those read and write method names and to a
 * serializer instance. The reader compares names by reference, so InitIDs must add its strings to
 * the reader's name table before any Read call.
 */
namespace Ion.Services.Core.Data.Serializers.ScopesType {
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    
    public class XmlSerializationWriterScopesType : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null object still produces a document, made of just an empty Scopes tag. Any other
        /// object is passed on as non-nullable and without an xsi:type.
        /// </summary>
        public void Write3_Scopes(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("Scopes", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
                return;
            }
            this.TopLevelElement();
            this.Write2_ScopesType("Scopes", "http://schemas.xmlsoap.org/ws/2005/04/discovery", ((Ion.Services.Core.Data.ScopesType)(o)), false, false);
        }
        
        /// <summary>
        /// With needType false only the exact ScopesType is accepted, so a subclass instance throws
        /// instead of being written under the base element name.
        /// </summary>
        private void Write2_ScopesType(string n, string ns, Ion.Services.Core.Data.ScopesType o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Core.Data.ScopesType))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                this.WriteXsiType("ScopesType", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
            }
            // MatchBy goes out with an empty namespace, which matches the namespace the reader
            // expects (id5_Item).
            this.WriteAttribute("MatchBy", "", o.@MatchBy);
            System.Xml.XmlAttribute[] a = o.@AnyAttr;
            if ((a != null)) {
                for (int i = 0; (i < a.Length); i = (i + 1)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(a[i]));
                    this.WriteXmlAttribute(attr, o);
                }
            }
            // Text entries are written one after another with no separator, so {"a", "b"} becomes
            // the content "ab". Null entries are skipped.
            string[] text0 = o.@Text;
            if ((text0 != null)) {
                for (int i = 0; (i < text0.Length); i = (i + 1)) {
                    if ((text0[i] != null)) {
                        this.WriteValue(text0[i]);
                    }
                }
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    public class XmlSerializationReaderScopesType : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// These fields hold the name-table copies of the names set in InitIDs. That lets the
        /// reader compare names by reference instead of by string content.
        /// </summary>
        private string id4_MatchBy;
        
        private string id1_Scopes;
        
        private string id5_Item;
        
        private string id3_ScopesType;
        
        private string id2_Item;
        
        /// <summary>
        /// If the reader is not on an element, the node is handed to UnknownNode and null is
        /// returned. An element with any other name or namespace throws.
        /// </summary>
        public object Read3_Scopes() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if ((((object)(this.Reader.LocalName) == (object)(this.id1_Scopes)) 
                            && ((object)(this.Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    o = this.Read2_ScopesType(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes");
            }
            return o;
        }
        
        /// <summary>
        /// Both callers pass false for isNullable and checkType, so the xsi:nil and xsi:type
        /// branches below only run for callers that ask for them.
        /// </summary>
        private Ion.Services.Core.Data.ScopesType Read2_ScopesType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType0 = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType && !(xsiType0 == null)) {
                if ((((object)(xsiType0.Name) != (object)(this.id3_ScopesType)) 
                            || ((object)(xsiType0.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType0);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Core.Data.ScopesType o = new Ion.Services.Core.Data.ScopesType();
            System.Xml.XmlAttribute[] p1 = null;
            int p1_Count = 0;
            string[] p2 = null;
            int p2_Count = 0;
            // Only slot 0 is used, and it marks MatchBy as already read so that a later matching
            // attribute falls through to the other-attribute branch.
            bool[] paramsRead = new bool[3];
            while (this.Reader.MoveToNextAttribute()) {
                if (!paramsRead[0] && ((object)(this.Reader.LocalName) == (object)(this.id4_MatchBy)) && ((object)(this.Reader.NamespaceURI) == (object)(this.id5_Item))) {
                    o.@MatchBy = CollapseWhitespace(this.Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!IsXmlnsAttribute(this.Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                    this.ParseWsdlArrayType(attr);
                    // EnsureArrayIndex grows p1 when p1_Count reaches its length. ShrinkArray
                    // later cuts it to exactly p1_Count entries.
                    p1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(p1, p1_Count, typeof(System.Xml.XmlAttribute))));
                    p1[p1_Count++] = attr;
                }
            }
            // With the nullable flag set, ShrinkArray returns null for an array that was never
            // created, so an element with no extra attributes leaves AnyAttr null rather than
            // empty.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p1, p1_Count, typeof(System.Xml.XmlAttribute), true)));
            o.@Text = ((string[])(this.ShrinkArray(p2, p2_Count, typeof(string), true)));
            this.Reader.MoveToElement();
            // An empty element such as <Scopes MatchBy="x"/> has no content, so it is skipped and
            // Text stays null.
            if (this.Reader.IsEmptyElement) {
                this.Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p1, p1_Count, typeof(System.Xml.XmlAttribute), true)));
                o.@Text = ((string[])(this.ShrinkArray(p2, p2_Count, typeof(string), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = this.ReaderCount;
            // The loop reads child nodes until the closing tag or the end of input.
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Child elements are not part of ScopesType, so they go to UnknownNode and are not
                // stored.
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    // Text, CDATA and whitespace nodes become one Text entry each time ReadString
                    // runs. ReadString joins adjacent text nodes, so
                    // "<Scopes>a<![CDATA[b]]></Scopes>" gives a single entry "ab".
                    if ((((this.Reader.NodeType == System.Xml.XmlNodeType.Text) 
                                || (this.Reader.NodeType == System.Xml.XmlNodeType.CDATA)) 
                                || ((this.Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                                || (this.Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)))) {
                        p2 = ((string[])(this.EnsureArrayIndex(p2, p2_Count, typeof(string))));
                        p2[p2_Count++] = CollapseWhitespace(this.Reader.ReadString());
                    }
                    else {
                        this.UnknownNode(((object)(o)), "");
                    }
                }
                this.Reader.MoveToContent();
                // CheckReaderCount watches whether the reader is still moving forward from one
                // pass to the next, which guards this loop against running forever.
                this.CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // The arrays are stored again here because entries gathered in the content loop are
            // not in the copies taken before it.
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(p1, p1_Count, typeof(System.Xml.XmlAttribute), true)));
            o.@Text = ((string[])(this.ShrinkArray(p2, p2_Count, typeof(string), true)));
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Each Add returns the table's shared string instance. The reference comparisons in
        /// Read3_Scopes and Read2_ScopesType depend on these being the same objects the reader
        /// returns for matching names.
        /// </summary>
        protected override void InitIDs() {
            this.id4_MatchBy = this.Reader.NameTable.Add("MatchBy");
            this.id1_Scopes = this.Reader.NameTable.Add("Scopes");
            this.id5_Item = this.Reader.NameTable.Add("");
            this.id3_ScopesType = this.Reader.NameTable.Add("ScopesType");
            this.id2_Item = this.Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2005/04/discovery");
        }
    }
    
    /// <summary>
    /// Pairs the ScopesType reader and writer, so that any serializer derived from this class gets
    /// matching instances for Serialize and Deserialize.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderScopesType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterScopesType();
        }
    }
    
    public sealed class ScopesTypeSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement moves past leading non-content nodes before checking for a Scopes start
        /// tag in the discovery namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("Scopes", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
        }
        
        /// <summary>
        /// The cast holds because the base class supplies the writer from CreateWriter, which
        /// always builds an XmlSerializationWriterScopesType.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterScopesType)(writer)).Write3_Scopes(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderScopesType)(reader)).Read3_Scopes();
        }
    }
    
    /// <summary>
    /// Gives the serialization infrastructure the reader, writer, method names and serializer for
    /// ScopesType, and nothing for any other type.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        private System.Collections.Hashtable readMethods = null;
        private System.Collections.Hashtable writeMethods = null;
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access creates a new reader. The same holds for Writer, so callers do not share
        /// reader or writer state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderScopesType();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterScopesType();
            }
        }
        
        /// <summary>
        /// The table is built on first access. The second null check keeps an already assigned
        /// table if another call filled the field first, and since each built table has the same
        /// single entry, either result is equivalent.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key joins the type name, namespace, element name and a false flag. The
                    // same key is used in WriteMethods and TypedSerializers so that lookups line
                    // up.
                    _tmp["Ion.Services.Core.Data.ScopesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes:False:"] = "Read3_Scopes";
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
                    _tmp["Ion.Services.Core.Data.ScopesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes:False:"] = "Write3_Scopes";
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
                    // Add is used instead of the indexer. On a fresh table the single key cannot
                    // already be present, so it cannot throw.
                    _tmp.Add("Ion.Services.Core.Data.ScopesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes:False:", new ScopesTypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.ScopesType))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Only the exact ScopesType gets a serializer, and it is a new instance on each call.
        /// Every other type, including subclasses, gets null, which matches CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.ScopesType))) {
                return new ScopesTypeSerializer();
            }
            return null;
        }
    }
}
