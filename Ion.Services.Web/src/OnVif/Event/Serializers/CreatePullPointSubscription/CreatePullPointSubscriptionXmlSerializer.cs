/*
 * Reads a CreatePullPointSubscription request from XML into its object graph and plugs that reader
 * into the XmlSerializer machinery. Read6_CreatePullPointSubscription is the entry point. It
 * passes the root element to Read5_CreatePullPointSubscription, which fills Filter through
 * Read3_FilterType (switching to Read2_EventFilter when xsi:type names EventFilter), reads
 * InitialTerminationTime as text, reads SubscriptionPolicy through Read4_Item, and keeps any other
 * child elements in Any. Every element name test compares string references against the id fields
 * that InitIDs fills, so InitIDs must run before any Read method.
 * CreatePullPointSubscriptionSerializer sends Deserialize to that entry point, and
 * XmlSerializerContract hands out the serializer and maps the type key to the read and write
 * method names.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.CreatePullPointSubscription
{
    using System;
    using System.Collections;
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Event;
    using Ion.Services.Web.OnVif.Common;
    using Ion.Services.Web.OnVif.Event.Serializers;
    
    /// <summary>
    /// Turns the reader's current position into CreatePullPointSubscription objects. Each private
    /// Read method consumes exactly one element, from its start tag through its end tag, and leaves
    /// the reader on the next node.
    /// </summary>
    public class XmlSerializationReaderCreatePullPointSubscription : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// These name strings come from the reader's name table. The reader returns the same
        /// atomized instance for LocalName and NamespaceURI, so the (object) reference comparisons
        /// below match exactly when the text matches. A string built elsewhere with the same text
        /// would never match.
        /// </summary>
        private string id4_Filter;
        private string id9_EventFilter;
        private string id2_Item;
        private string id7_FilterType;
        private string id5_InitialTerminationTime;
        private string id3_Item;
        private string id1_CreatePullPointSubscription;
        private string id8_Item;
        private string id10_Item;
        private string id6_SubscriptionPolicy;
        
        /// <summary>
        /// Public entry point used by Deserialize. Returns the object read, or null when the
        /// content is not an element.
        /// </summary>
        public object Read6_CreatePullPointSubscription() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The root must be CreatePullPointSubscription in the id2_Item namespace. Any
                // other element aborts with an exception rather than being skipped.
                if (((object) (Reader.LocalName) == (object) (this.id1_CreatePullPointSubscription)) 
                            && ((object) (Reader.NamespaceURI) == (object) (this.id2_Item))) {
                    o = this.Read5_CreatePullPointSubscription(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node, such as the end of the input, is reported to UnknownNode
                // with the expected qualified name, and o stays null.
                UnknownNode(null, "http://www.onvif.org/ver10/events/wsdl:CreatePullPointSubscription");
            }
            return ((object) (o));
        }

        /// <summary>
        /// Reads the root element. The caller passes false for both flags, so xsi:nil and xsi:type
        /// are never checked on the root.
        /// </summary>
        private CreatePullPointSubscription Read5_CreatePullPointSubscription(bool isNullable, bool checkType) {
            // When checkType is false, xsiType stays null and the type check below is skipped.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (xsiType == null || ((object) xsiType.Name == (object) id3_Item && (object) xsiType.Namespace == (object) id2_Item)) {
                }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            // isNull can be true only when isNullable was passed and ReadNull found a nil marker.
            if (isNull) return null;
            CreatePullPointSubscription o = new CreatePullPointSubscription();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            // One flag per known child: Filter, InitialTerminationTime and SubscriptionPolicy,
            // plus one slot that is never set. A known child is taken only the first time it
            // appears. For example, a second Filter element finds paramsRead[0] already true and
            // lands in Any instead.
            bool[] paramsRead = new bool[4];
            // Non-namespace attributes on the root have no property to go into. Each one is passed
            // to UnknownNode and then dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // A self-closing element has no children. It is skipped whole and returned with no
            // Filter, InitialTerminationTime or SubscriptionPolicy set.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Walks child nodes until the parent's end tag, or until the input runs out (NodeType
            // None).
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Filter is read with checkType true, so an xsi:type on it can switch to
                    // EventFilter.
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object) id4_Filter) && ((object) Reader.NamespaceURI == (object) id2_Item)) {
                        o.Filter = Read3_FilterType(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object) id5_InitialTerminationTime) && ((object) Reader.NamespaceURI == (object) id2_Item)) {
                        // An xsi:nil InitialTerminationTime leaves the property null. Otherwise
                        // the element's text is kept as a raw string, with no date parsing.
                        if (ReadNull()) o.InitialTerminationTime = null; else o.InitialTerminationTime = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object) id6_SubscriptionPolicy) && ((object) Reader.NamespaceURI == (object) id2_Item)) {
                        o.SubscriptionPolicy = Read4_Item(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        // Any unrecognised child element, or a repeated known one, is read as a
                        // whole XmlElement. It is appended to a_0, which EnsureArrayIndex grows as
                        // needed, and ca_0 counts the entries.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else {
                    // Non-element content between children, such as text, goes to UnknownNode
                    // together with the list of expected names.
                    UnknownNode(o, "http://www.onvif.org/ver10/events/wsdl:Filter, http://www.onvif.org/ver10/events/wsdl:InitialTerminationTime, http://www.onvif.org/ver10/events/wsdl:SubscriptionPolicy");
                }
                Reader.MoveToContent();
                // Checks that the reader moved forward during this pass, so a node that is never
                // consumed cannot keep the loop running forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims a_0 to the ca_0 entries actually read before storing it in Any.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads SubscriptionPolicy. The element has no known children, so every child element ends
        /// up in Any and every attribute other than an xmlns declaration is reported as unknown.
        /// </summary>
        private CreatePullPointSubscriptionSubscriptionPolicy Read4_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (xsiType == null || ((object) xsiType.Name == (object) id3_Item && (object) xsiType.Namespace == (object) id2_Item)) {
                }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            CreatePullPointSubscriptionSubscriptionPolicy o = new CreatePullPointSubscriptionSubscriptionPolicy();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads Filter as either the base FilterType or the derived EventFilter, chosen by the
        /// element's xsi:type.
        /// </summary>
        private FilterType Read3_FilterType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                // No xsi:type, or xsi:type equal to id7_FilterType in namespace id8_Item, means a
                // plain FilterType. Any other xsi:type except EventFilter throws.
                if (xsiType == null || ((object) xsiType.Name == (object) id7_FilterType && (object) xsiType.Namespace == (object) id8_Item)) {
                }
                else if ((object) xsiType.Name == (object) id9_EventFilter && (object) xsiType.Namespace == (object) id10_Item) {
                    // Hands off to the EventFilter reader with checkType false, because the type
                    // was already settled here. That reader's result is returned as the
                    // FilterType.
                    return Read2_EventFilter(isNullable, false);
                }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            FilterType o = new FilterType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an EventFilter. Unlike the other readers, it keeps its extra attributes in AnyAttr
        /// and does not report them as unknown.
        /// </summary>
        private EventFilter Read2_EventFilter(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (xsiType == null || ((object) xsiType.Name == (object) id9_EventFilter && (object) xsiType.Namespace == (object) id10_Item)) {
                }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            EventFilter o = new EventFilter();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[2];
            // Every attribute except an xmlns declaration is read as a detached XmlAttribute node
            // from Document and collected in a_1.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute));
                    a_1[ca_1++] = attr;
                }
            }
            // Any is set here while a_0 is still empty. The assignments after the loop replace it
            // with the elements actually read.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // AnyAttr is assigned again, but a_1 is not changed after the attribute pass, so it
            // holds the same attributes as before.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        /// <summary>
        /// No callbacks are registered, because no reader method here defers work to fix-up
        /// callbacks.
        /// </summary>
        protected override void InitCallbacks() {
        }
        /// <summary>
        /// Puts each name and namespace the Read methods test into the reader's name table. The
        /// atomized instances it returns are the ones that make the reference comparisons work.
        /// Those comparisons fail unless this method has run.
        /// </summary>
        protected override void InitIDs() {
            id4_Filter = Reader.NameTable.Add("Filter");
            id9_EventFilter = Reader.NameTable.Add("EventFilter");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/events/wsdl");
            id7_FilterType = Reader.NameTable.Add("FilterType");
            id5_InitialTerminationTime = Reader.NameTable.Add("InitialTerminationTime");
            id3_Item = Reader.NameTable.Add("");
            id1_CreatePullPointSubscription = Reader.NameTable.Add("CreatePullPointSubscription");
            id8_Item = Reader.NameTable.Add("http://docs.oasis-open.org/wsn/b-2");
            id10_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id6_SubscriptionPolicy = Reader.NameTable.Add("SubscriptionPolicy");
        }
    }
    
    /// <summary>
    /// Binds the custom reader and writer to XmlSerializer. Each call to CreateReader or
    /// CreateWriter returns a new instance.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderCreatePullPointSubscription();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterCreatePullPointSubscription();
        }
    }
    
    /// <summary>
    /// Serializer for CreatePullPointSubscription. It casts the reader or writer it is given to the
    /// classes that XmlSerializer1 creates.
    /// </summary>
    public sealed class CreatePullPointSubscriptionSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Matches only a start element with this local name in the events namespace. Without that
        /// match, Deserialize is not attempted.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("CreatePullPointSubscription", "http://www.onvif.org/ver10/events/wsdl");
        }
        
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterCreatePullPointSubscription) (writer)).Write6_CreatePullPointSubscription(objectToSerialize);
        }
        
        /// <summary>
        /// Returns the object from Read6_CreatePullPointSubscription, which is null when the input
        /// has no element at that position.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderCreatePullPointSubscription) (reader)).Read6_CreatePullPointSubscription();
        }
    }
    
    /// <summary>
    /// Serializer implementation that XmlSerializer can look up. Every table and check in it covers
    /// only the CreatePullPointSubscription type.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;

        private System.Collections.Hashtable writeMethods = null;

        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Returns a new reader on every access, so callers never share reader state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderCreatePullPointSubscription();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterCreatePullPointSubscription();
            }
        }
        
        /// <summary>
        /// Builds the table on first use and caches it. The key combines type name, namespace and a
        /// False flag, and maps to the name of the read method.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Event.CreatePullPointSubscription:http://www.onvif.org/ver10/events/wsdl::False:"] = "Read6_CreatePullPointSubscription";
                    // The new table is stored only if no table was stored in the meantime, so the
                    // cached instance does not change once set.
                    if ((readMethods == null)) {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Event.CreatePullPointSubscription:http://www.onvif.org/ver10/events/wsdl::False:"] = "Write6_CreatePullPointSubscription";
                    if ((writeMethods == null)) {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Uses the same key as ReadMethods and WriteMethods. The table holds one
                    // serializer instance, created when the table is first built.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Event.CreatePullPointSubscription:http://www.onvif.org/ver10/events/wsdl::False:", new CreatePullPointSubscriptionSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Returns true only for the exact CreatePullPointSubscription type. Derived types do not
        /// match because the comparison is by equality.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(CreatePullPointSubscription))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for CreatePullPointSubscription and null for any other type,
        /// including derived ones.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(CreatePullPointSubscription))) {
                return new CreatePullPointSubscriptionSerializer();
            }
            return null;
        }
    }
}
