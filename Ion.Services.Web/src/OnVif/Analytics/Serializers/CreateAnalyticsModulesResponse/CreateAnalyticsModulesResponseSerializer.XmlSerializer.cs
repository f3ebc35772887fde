/*
 * Converts a CreateAnalyticsModulesResponse object to and from XML in the ONVIF analytics WSDL
 * namespace. The response type has no serialized members here, so the writer emits an element with
 * only its start and end tags. The reader builds a new instance and reports every attribute and
 * child it finds as unknown. CreateAnalyticsModulesResponseSerializer plugs this reader and writer
 * into XmlSerializer through XmlSerializer1. XmlSerializerContract exposes the same pair, with
 * lookup tables keyed by type and namespace, so XmlSerializer can find this serializer for the
 * exact type.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.CreateAnalyticsModulesResponse {
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Writes a CreateAnalyticsModulesResponse as XML; Write3 is the public entry and Write2 writes
    /// the element itself.
    /// </summary>
    public class XmlSerializationWriterCreateAnalyticsModulesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point called from CreateAnalyticsModulesResponseSerializer.Serialize. A null input
        /// still produces a document holding an empty CreateAnalyticsModulesResponse element, so
        /// the output always has a root. A non-null object that is not exactly this type makes
        /// Write2 throw, because needType is passed as false.
        /// </summary>
        public void Write3_CreateAnalyticsModulesResponse(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("CreateAnalyticsModulesResponse", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            // Marks the next element as the top-level one before Write2 starts it.
            TopLevelElement();
            this.Write2_CreateAnalyticsModulesResponse("CreateAnalyticsModulesResponse", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse)(o)), false, false);
        }
        
        /// <summary>
        /// isNullable decides whether a null object becomes an xsi:nil element or is skipped
        /// silently. needType false demands the exact runtime type, so a subclass instance throws
        /// instead of being written with an xsi:type.
        /// </summary>
        private void Write2_CreateAnalyticsModulesResponse(string n, string ns, Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if ((isNullable == true)) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if (((needType == false) 
                        && (o.GetType() != typeof(Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse)))) {
                throw this.CreateUnknownTypeException(((object)(o)));
            }
            // The type has no serialized members, so the start and end tags are all that is
            // written.
            this.WriteStartElement(n, ns, ((object)(o)), false, null);
            if ((needType == true)) {
                // Only reached when a caller asks for type information; the public path passes
                // false.
                WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            }
            this.WriteEndElement(((object)(o)));
        }
        
        /// <summary>
        /// No callbacks are registered; nothing written here needs reference fixups.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Reads CreateAnalyticsModulesResponse XML back into an object. Names are compared by
    /// reference against strings atomized in the reader's NameTable, which works because XmlReader
    /// hands out names from that same table.
    /// </summary>
    public class XmlSerializationReaderCreateAnalyticsModulesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Atomized strings filled by InitIDs and compared by reference, so an equal string built
        /// any other way would never match.
        /// </summary>
        private string id3_Item;
        
        private string id1_CreateAnalyticsModulesResponse;
        
        private string id2_Item;
        
        /// <summary>
        /// Returns null when the first content node is not an element, after reporting that node as
        /// unknown. Throws when it is an element with another name or namespace. For example, a
        /// CreateRules root in the same namespace throws here, while a matching root goes to Read2.
        /// </summary>
        public object Read3_CreateAnalyticsModulesResponse() {
            object o = null;
            // Skips whitespace, comments and processing instructions so the check sees the first
            // real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_CreateAnalyticsModulesResponse) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read2_CreateAnalyticsModulesResponse(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver20/analytics/wsdl:CreateAnalyticsModulesResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// checkType true makes the reader honour an xsi:type attribute and reject one naming
        /// another type. isNullable false means xsi:nil is not consulted on this path.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse Read2_CreateAnalyticsModulesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse o = new Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse();
            bool[] paramsRead = new bool[0];
            // Namespace declarations are accepted. Any other attribute goes to UnknownNode, which
            // raises the serializer's unknown-node events instead of failing.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing element has no end tag to read, so Skip moves past it and the fresh
            // object is returned.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_0 = 0;
            int readerCount_0 = base.ReaderCount;
            // Runs until the closing tag or the end of input. Every node inside is unknown because
            // the type declares no children, and UnknownNode also moves past it.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                // Lets the base class detect a pass that did not advance the reader, which would
                // otherwise loop forever.
                this.CheckReaderCount(ref whileIterations_0, ref readerCount_0);
            }
            // Consumes the closing tag so the caller's reader sits just after this element.
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Must run before any Read method. It adds the element name and namespace to the reader's
        /// NameTable and keeps the returned instances for the reference comparisons above.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = Reader.NameTable.Add("");
            this.id1_CreateAnalyticsModulesResponse = Reader.NameTable.Add("CreateAnalyticsModulesResponse");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/analytics/wsdl");
        }
    }
    
    /// <summary>
    /// Supplies XmlSerializer with this file's reader and writer; each Serialize or Deserialize
    /// call gets a fresh pair.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderCreateAnalyticsModulesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterCreateAnalyticsModulesResponse();
        }
    }
    
    public sealed class CreateAnalyticsModulesResponseSerializer : Ion.Services.Web.OnVif.Analytics.Serializers.CreateAnalyticsModulesResponse.XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement moves to content first, so whitespace or comments before the root do not
        /// prevent a match. Only the name and namespace are checked, not the body.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"CreateAnalyticsModulesResponse", @"http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// The writer must be the one returned by CreateWriter; any other writer type fails the
        /// cast.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterCreateAnalyticsModulesResponse)(writer)).Write3_CreateAnalyticsModulesResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderCreateAnalyticsModulesResponse)(reader)).Read3_CreateAnalyticsModulesResponse();
        }
    }
    
    /// <summary>
    /// Lets XmlSerializer locate this serializer for CreateAnalyticsModulesResponse; each table
    /// here holds a single entry for that type.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access returns a new reader, so no reading state is shared between callers.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderCreateAnalyticsModulesResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterCreateAnalyticsModulesResponse();
            }
        }
        
        /// <summary>
        /// Filled in a local before being stored, so the field never holds a half-built table. The
        /// value names the reader's entry method.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Read3_CreateAnalyticsModulesResponse";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Same lazy pattern as ReadMethods; the value names the writer's entry method.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Write3_CreateAnalyticsModulesResponse";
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
                    // Add rather than the indexer is used here; the table is new and holds one
                    // key, so it cannot collide.
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:", new CreateAnalyticsModulesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Exact type match only; a derived type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call, or null for any other type, including subclasses.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.CreateAnalyticsModulesResponse))) {
                return new CreateAnalyticsModulesResponseSerializer();
            }
            return null;
        }
    }
}
