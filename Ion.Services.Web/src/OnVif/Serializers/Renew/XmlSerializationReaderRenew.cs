/*
 * Reads a Renew element in the b-2 notification namespace into a Renew object. The first matching
 * TerminationTime child fills TerminationTime as a string, and every other child element goes into
 * Any. RenewSerializer sends Deserialize to Read3_Renew and, through XmlSerializer1, Serialize to
 * the writer class. XmlSerializerContract maps the Renew type's key to those method names and to a
 * serializer instance. InitIDs must have filled the id fields before reading, since names are
 * compared by reference.
 */
namespace Ion.Services.Web.OnVif.Serializers.Renew {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderRenew : System.Xml.Serialization.XmlSerializationReader {
        
        private string id1_Renew;
        
        private string id2_Item;
        
        private string id3_Item;
        
        private string id4_TerminationTime;

        /// <summary>
        /// Passes false for both flags, so neither xsi:nil nor xsi:type on the root is examined,
        /// and a correctly named Renew element always yields an object. A wrongly named element
        /// throws, and a non-element position is reported and returns null.
        /// </summary>
        public object Read3_Renew() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_Renew))
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = Read2_Renew(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://docs.oasis-open.org/wsn/b-2:Renew");
            }
            return ((object)(o));
        }
        
        private Ion.Services.Web.OnVif.Event.Renew Read2_Renew(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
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
            // paramsRead[0] records that TerminationTime has been taken, so only the first
            // qualifying child sets the property.
            Ion.Services.Web.OnVif.Event.Renew o = new Ion.Services.Web.OnVif.Event.Renew();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // For a self-closing element, TerminationTime is never assigned and Any is null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_2 = 0;
            int readerCount_2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first TerminationTime in the namespace held by id2_Item sets the
                    // property. A later one, or one in another namespace, fails this test and
                    // lands in Any. For example, two TerminationTime children give TerminationTime
                    // from the first and a one-entry Any holding the second.
                    if (((!paramsRead[0]) 
                                && ((object)(Reader.LocalName) == (object)(this.id4_TerminationTime)))
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // xsi:nil on the child stores null. Otherwise ReadElementString returns
                        // the element's text and moves past it, with no parsing, so the property
                        // holds the raw string.
                        if (ReadNull()) {
                            o.TerminationTime = null;
                        }
                        else {
                            o.TerminationTime = Reader.ReadElementString();
                        }
                        paramsRead[0] = true;
                    }
                    else {
                        a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                        // Any other child element is read whole by ReadXmlNode and appended at
                        // ca_2, growing the buffer through EnsureArrayIndex.
                        a_2[ca_2++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Text and other non-element nodes are reported with TerminationTime as the
                    // expected name, and are not stored.
                    UnknownNode(o, @"http://docs.oasis-open.org/wsn/b-2:TerminationTime");
                }
                Reader.MoveToContent();
                // When the library's advance check is on, this throws if the body left the reader
                // in place, which stops an endless loop on an unconsumed node.
                CheckReaderCount(ref whileIterations_2, ref readerCount_2);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            // Consumes the closing Renew tag so the caller's reader sits after the element.
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Called by the base reader during initialization. The strings come back as the reader's
        /// own atomized instances, so the reference checks on the root name, namespace and
        /// TerminationTime hold.
        /// </summary>
        protected override void InitIDs() {
            this.id1_Renew = Reader.NameTable.Add("Renew");
            this.id2_Item = Reader.NameTable.Add("http://docs.oasis-open.org/wsn/b-2");
            this.id3_Item = Reader.NameTable.Add("");
            this.id4_TerminationTime = Reader.NameTable.Add("TerminationTime");
        }
    }
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// The base XmlSerializer obtains its reader and writer here, and RenewSerializer's
        /// overrides cast them to exactly these types.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderRenew();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterRenew();
        }
    }
    
    public sealed class RenewSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Only the start element's name and namespace are tested, after IsStartElement skips
            // whitespace and comments.
            return xmlReader.IsStartElement(@"Renew", @"http://docs.oasis-open.org/wsn/b-2");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterRenew)(writer)).Write3_Renew(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderRenew)(reader)).Read3_Renew();
        }
    }
    
    /// <summary>
    /// Describes the one type, Renew, that this namespace handles. The same key string appears in
    /// all three tables and must stay identical in each.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                // Every access returns a new reader.
                return new XmlSerializationReaderRenew();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterRenew();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local variable and stored only once its entry is in
                // place, so no caller sees it empty. Later accesses reuse it.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Event.Renew:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Read3_Renew";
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
                    _tmp[@"Ion.Services.Web.OnVif.Event.Renew:http://docs.oasis-open.org/wsn/b-2::False:"] = @"Write3_Renew";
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
                    // Created on first access, so each later read of TypedSerializers returns this
                    // same RenewSerializer.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Event.Renew:http://docs.oasis-open.org/wsn/b-2::False:", new RenewSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            // Exact type match only, so a subclass of Renew gives false.
            if ((type == typeof(Ion.Services.Web.OnVif.Event.Renew))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // A new RenewSerializer is returned on each call, and null for any other type.
            if ((type == typeof(Ion.Services.Web.OnVif.Event.Renew))) {
                return new RenewSerializer();
            }
            return null;
        }
    }
}
