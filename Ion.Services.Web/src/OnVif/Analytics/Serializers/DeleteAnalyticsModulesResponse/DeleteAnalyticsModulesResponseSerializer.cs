/*
 * Converts DeleteAnalyticsModulesResponse objects to and from XML as a
 * DeleteAnalyticsModulesResponse element in the ONVIF analytics WSDL namespace that carries no
 * content. Serializing writes the element with no children. Deserializing accepts the element and
 * skips anything inside it, so a successful read yields a new object with default values.
 * XmlSerializer1 pairs the writer and reader, DeleteAnalyticsModulesResponseSerializer casts them
 * back, and XmlSerializerContract publishes the same pair through lookup tables. The reader's name
 * checks depend on InitIDs running before any Read method.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.DeleteAnalyticsModulesResponse {
    using System;
    using System.Xml.Serialization;
    
    public class XmlSerializationWriterDeleteAnalyticsModulesResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null object still produces a document holding an empty root tag. Otherwise the object
        /// is cast, and a wrong type throws InvalidCastException.
        /// </summary>
        public void Write3_DeleteAnalyticsModulesResponse(object o) {
            this.WriteStartDocument();
            if ((o == null)) {
                this.WriteEmptyTag("DeleteAnalyticsModulesResponse", "http://www.onvif.org/ver20/analytics/wsdl");
                return;
            }
            this.TopLevelElement();
            this.Write2_DeleteAnalyticsModulesResponse("DeleteAnalyticsModulesResponse", "http://www.onvif.org/ver20/analytics/wsdl", ((Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse)(o)), false, false);
        }
        
        private void Write2_DeleteAnalyticsModulesResponse(string n, string ns, Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    this.WriteNullTagLiteral(n, ns);
                }
                return;
            }
            // The entry point passes needType false, so a subclass instance throws here instead of
            // being written.
            if ((needType == false)) {
                System.Type t = o.GetType();
                if ((t != typeof(Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse))) {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            // Start and end tags are written back to back because the type has no members to emit.
            // The xsi:type branch is not reached from Write3, which passes needType false.
            this.WriteStartElement(n, ns, o, false, null);
            if (needType) {
                this.WriteXsiType(null, "http://www.onvif.org/ver20/analytics/wsdl");
            }
            this.WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    public class XmlSerializationReaderDeleteAnalyticsModulesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// After MoveToContent, a matching root element is parsed and a different element throws.
        /// Any other node type goes to UnknownNode, and the method returns null.
        /// </summary>
        public object Read3_DeleteAnalyticsModulesResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Identity comparison suffices because LocalName and NamespaceURI come from the
                // name table that InitIDs used.
                if (((object)(this.Reader.LocalName) == (object)(this.id1_DeleteAnalyticsModulesResponse) 
                            && (object)(this.Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read2_DeleteAnalyticsModulesResponse(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:DeleteAnalyticsModulesResponse");
            }
            return o;
        }
        
        /// <summary>
        /// With checkType true, an xsi:type naming any other type throws. Read3 passes isNullable
        /// false, so ReadNull is not consulted from there.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse Read2_DeleteAnalyticsModulesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if ((checkType 
                        && (xsiType != null) 
                        && ((object)(xsiType.Name) != (object)(this.id3_Item) 
                        || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse o;
            o = new Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse();
            // The response has no members to track, so the flag array has length zero.
            bool[] paramsRead = new bool[0];
            // Any attribute other than a namespace declaration is reported to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            this.Reader.MoveToElement();
            // A self-closing element is skipped and the fresh object returned without entering the
            // child loop.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            // CheckReaderCount uses these counters to end the loop if an iteration leaves the
            // reader where it was.
            int whileIterations3 = 0;
            int readerCount3 = this.ReaderCount;
            while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Every child node is unknown to this type and UnknownNode consumes it. For
                // example, an element holding <x/> still yields an empty object.
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Consumes the closing tag so the caller's reader sits after this element.
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        private string id3_Item;
        
        private string id1_DeleteAnalyticsModulesResponse;
        
        private string id2_Item;
        
        /// <summary>
        /// Stores name-table instances of the root name, the namespace and id3_Item, which the
        /// reference comparisons above rely on.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = Reader.NameTable.Add("");
            this.id1_DeleteAnalyticsModulesResponse = Reader.NameTable.Add("DeleteAnalyticsModulesResponse");
            this.id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
        }
    }
    
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// The reader and writer created here are the ones DeleteAnalyticsModulesResponseSerializer
        /// casts to.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderDeleteAnalyticsModulesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterDeleteAnalyticsModulesResponse();
        }
    }
    
    public sealed class DeleteAnalyticsModulesResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement moves past whitespace and checks both the local name and the analytics
        /// namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("DeleteAnalyticsModulesResponse", "http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// Assumes the writer came from CreateWriter; a different writer type fails the cast.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterDeleteAnalyticsModulesResponse)(writer)).Write3_DeleteAnalyticsModulesResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderDeleteAnalyticsModulesResponse)(reader)).Read3_DeleteAnalyticsModulesResponse();
        }
    }
    
    /// <summary>
    /// The read, write and serializer tables all use the same key string. Each table is filled on
    /// first access and reused afterwards.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access returns a new reader, so no reader state is shared between callers.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderDeleteAnalyticsModulesResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterDeleteAnalyticsModulesResponse();
            }
        }
        
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse:http://www.onvif.org/v" +
                        "er20/analytics/wsdl::False:"] = "Read3_DeleteAnalyticsModulesResponse";
                    // Re-checking before storing keeps any table already stored, so callers after
                    // that see one instance.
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
                    _tmp["Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse:http://www.onvif.org/v" +
                        "er20/analytics/wsdl::False:"] = "Write3_DeleteAnalyticsModulesResponse";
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
                    // Add is called on a new table, so the single key cannot already be present.
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse:http://www.o" +
                            "nvif.org/ver20/analytics/wsdl::False:", new DeleteAnalyticsModulesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact response type is supported.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Creates a new serializer for the supported type on each call; every other type, null
        /// included, gets null.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.DeleteAnalyticsModulesResponse))) {
                return new DeleteAnalyticsModulesResponseSerializer();
            }
            return null;
        }
    }
}
