/*
 * Reads a PauseSubscription element in the b-2 notification namespace into a PauseSubscription
 * object that keeps every child element in Any. It also registers that type with the serializer
 * machinery. PauseSubscriptionSerializer sends Deserialize to Read3_PauseSubscription and, through
 * XmlSerializer1, Serialize to the writer class. XmlSerializerContract maps the type's key to
 * those method names and to a serializer instance. The reader's name comparisons rely on InitIDs
 * having filled its id fields first.
 */
namespace Ion.Services.Web.OnVif.Serializers.PauseSubscription {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderPauseSubscription : System.Xml.Serialization.XmlSerializationReader {
        
        private string id1_PauseSubscription;
        
        private string id2_Item;
        
        private string id3_Item;

        /// <summary>
        /// Passes isNullable false, so xsi:nil on the root is not examined and an element always
        /// yields an object; checkType true still rejects a foreign xsi:type. If the reader is not
        /// on an element, the node is reported and null is returned. A wrongly named element
        /// throws.
        /// </summary>
        public object Read3_PauseSubscription() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_PauseSubscription))
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = Read2_PauseSubscription(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://docs.oasis-open.org/wsn/b-2:PauseSubscription");
            }
            return ((object)(o));
        }
        
        private Ion.Services.Web.OnVif.Event.PauseSubscription Read2_PauseSubscription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                // An xsi:type is accepted only if its name matches id3_Item and its namespace is
                // the one in id2_Item, the same namespace the root element must use. A missing
                // xsi:type passes.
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
            Ion.Services.Web.OnVif.Event.PauseSubscription o = new Ion.Services.Web.OnVif.Event.PauseSubscription();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes are scanned only so that those other than xmlns declarations can be
            // reported through UnknownNode. None is stored on the object.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element has nothing to read. The reader is moved past it, and Any
            // stays null because ShrinkArray returns null for the empty buffer.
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
                // A child element of any name or namespace is read as a whole subtree by
                // ReadXmlNode and appended at index ca_1. Text and other non-element nodes go to
                // UnknownNode.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_1 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                    a_1[ca_1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(o, @"");
                }
                Reader.MoveToContent();
                // When the library's advance check is on, this throws if the loop body stopped
                // moving the reader, so a node that is never consumed cannot spin the loop.
                CheckReaderCount(ref whileIterations_1, ref readerCount_1);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            // Consumes the closing tag so the caller's reader ends up positioned after this
            // element.
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Called by the base reader at initialization. Adding the strings to the reader's own
        /// NameTable returns the same instances the reader yields for matching names, which is why
        /// the checks above can compare by reference.
        /// </summary>
        protected override void InitIDs() {
            this.id1_PauseSubscription = Reader.NameTable.Add(@"PauseSubscription");
            this.id2_Item = Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
            this.id3_Item = Reader.NameTable.Add(@"");
        }
    }
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// The base XmlSerializer asks for a reader or writer here for each call, and the Serialize
        /// and Deserialize overrides cast to exactly these types.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderPauseSubscription();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterPauseSubscription();
        }
    }
    
    public sealed class PauseSubscriptionSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Checks only the start element's local name and namespace. IsStartElement first moves
            // past whitespace and comments, and content is not examined.
            return xmlReader.IsStartElement(@"PauseSubscription", @"http://docs.oasis-open.org/wsn/b-2");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterPauseSubscription)(writer)).Write3_PauseSubscription(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderPauseSubscription)(reader)).Read3_PauseSubscription();
        }
    }
    
    /// <summary>
    /// Describes the single type this namespace handles. The read, write and serializer tables all
    /// use the same key string, which must stay identical across the three.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                // Each access builds a new reader, so no state carries over between uses.
                return new XmlSerializationReaderPauseSubscription();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterPauseSubscription();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local variable and assigned to the field only after its
                // entry is added, so a caller never sees it half built. After the first access the
                // same table is returned.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Event.PauseSubscription:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Read3_PauseSubscription";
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
                    _tmp[@"Ion.Services.Web.OnVif.Event.PauseSubscription:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Write3_PauseSubscription";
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
                    // Built once on first access. Later reads of TypedSerializers return this same
                    // PauseSubscriptionSerializer instance.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Event.PauseSubscription:http://docs.oasis-open.org/wsn/b-2::False:", new PauseSubscriptionSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            // Matches the exact type only, so a subclass of PauseSubscription returns false.
            if ((type == typeof(Ion.Services.Web.OnVif.Event.PauseSubscription))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer on every call, and null for any type other than
            // PauseSubscription.
            if ((type == typeof(Ion.Services.Web.OnVif.Event.PauseSubscription))) {
                return new PauseSubscriptionSerializer();
            }
            return null;
        }
    }
}
