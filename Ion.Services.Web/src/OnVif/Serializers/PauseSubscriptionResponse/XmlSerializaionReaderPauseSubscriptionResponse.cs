/*
 * Reads a PauseSubscriptionResponse element in the b-2 notification namespace into a
 * PauseSubscriptionResponse object whose Any array keeps every child element. It also exposes that
 * type to the serializer machinery. PauseSubscriptionResponseSerializer routes Deserialize to
 * Read3_PauseSubscriptionResponse and, through XmlSerializer1, Serialize to the writer class.
 * XmlSerializerContract maps the type's key to the method names and to a serializer instance. The
 * id fields must be filled by InitIDs before any read, since every name check compares them by
 * reference.
 */
namespace Ion.Services.Web.OnVif.Serializers.PauseSubscriptionResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderPauseSubscriptionResponse : System.Xml.Serialization.XmlSerializationReader {
        
        private string id1_PauseSubscriptionResponse;
        
        private string id2_Item;
        
        private string id3_Item;

        /// <summary>
        /// The root must carry the name in id1 and the namespace in id2. Any other element throws,
        /// and a non-element position is reported and returns null. isNullable false means an
        /// xsi:nil root still produces an object.
        /// </summary>
        public object Read3_PauseSubscriptionResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_PauseSubscriptionResponse))
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = Read2_PauseSubscriptionResponse(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://docs.oasis-open.org/wsn/b-2:PauseSubscriptionResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds a PauseSubscriptionResponse from the current element. Attributes are not stored,
        /// and child elements are collected without regard to their names, so the object's only
        /// content is Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse Read2_PauseSubscriptionResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                // Passes when no xsi:type is present, or when its name equals id3_Item and its
                // namespace equals id2_Item. Any other qualified name throws.
                if (((object)(xsiType) == null) 
                            || (((object)(xsiType.Name) == (object)(this.id3_Item))
                            && ((object)(xsiType.Namespace) == (object)(this.id2_Item)))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse o = new Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[1];
            // Each attribute other than an xmlns declaration goes to UnknownNode. MoveToElement
            // afterwards returns the reader from the attributes to the element itself.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element ends here. Skip moves past it, and Any is null because
            // nothing was collected.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_1 = 0;
            int readerCount_1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Each child element is read in full by ReadXmlNode. For two children, ca_1 counts
                // to 2 and ShrinkArray trims the buffer to those two entries before they go into
                // Any.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_1 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                    a_1[ca_1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Non-element content such as text is reported through UnknownNode and not
                    // kept.
                    UnknownNode(o, @"");
                }
                Reader.MoveToContent();
                // When the library's advance check is enabled, this throws if an iteration did not
                // move the reader, so the loop cannot run forever on one node.
                CheckReaderCount(ref whileIterations_1, ref readerCount_1);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            // Reads past the closing tag, leaving the caller's reader after this element.
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Called by the base reader when it is initialized. Adding the names to the reader's
        /// NameTable gives back the instances the reader itself returns, which the reference
        /// comparisons above depend on.
        /// </summary>
        protected override void InitIDs() {
            this.id1_PauseSubscriptionResponse = Reader.NameTable.Add(@"PauseSubscriptionResponse");
            this.id2_Item = Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id3_Item = Reader.NameTable.Add(@"");
        }
    }
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Used by the base XmlSerializer to obtain the reader and writer that the overrides below
        /// cast to these exact types.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderPauseSubscriptionResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterPauseSubscriptionResponse();
        }
    }
    
    public sealed class PauseSubscriptionResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Looks at the start element's name and namespace only, after IsStartElement moves
            // past whitespace and comments.
            return xmlReader.IsStartElement(@"PauseSubscriptionResponse", @"http://docs.oasis-open.org/wsn/b-2");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterPauseSubscriptionResponse)(writer)).Write3_PauseSubscriptionResponse(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderPauseSubscriptionResponse)(reader)).Read3_PauseSubscriptionResponse();
        }
    }
    
    /// <summary>
    /// Lists the one type this namespace supports. The read, write and serializer tables share a
    /// single key string, which must stay the same in all three.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                // A new reader is built on every access.
                return new XmlSerializationReaderPauseSubscriptionResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterPauseSubscriptionResponse();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // Filled in a local table and assigned only after its entry exists, so callers
                // never see an incomplete table. Later accesses return the stored one.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Read3_PauseSubscriptionResponse";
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
                    _tmp[@"Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Write3_PauseSubscriptionResponse";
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
                    // Created once on first access, so every later read of TypedSerializers
                    // returns the same serializer instance.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse:http://docs.oasis-open.org/wsn/b-2::False:", new PauseSubscriptionResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            // An exact type match is required, so subclasses of PauseSubscriptionResponse are not
            // accepted.
            if ((type == typeof(Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer per call, and null for any other type.
            if ((type == typeof(Ion.Services.Web.OnVif.Event.PauseSubscriptionResponse))) {
                return new PauseSubscriptionResponseSerializer();
            }
            return null;
        }
    }
}
