/*
 * Reads a GetEventPropertiesResponse from XML and plugs that reader into the XmlSerializer
 * machinery. Read10_GetEventPropertiesResponse checks the root element.
 * Read9_GetEventPropertiesResponse then sorts its children into string arrays, the FixedTopicSet
 * flag, a TopicSet read by Read8_TopicSetType, and a catch-all Any list. Read8_TopicSetType
 * delegates its documentation child to Read2_Documentation. Names are compared by reference
 * against strings that InitIDs atomizes in the reader's NameTable, so InitIDs must have run before
 * any Read method. XmlSerializer1 and GetEventPropertiesResponseSerializer expose this reader to
 * XmlSerializer. XmlSerializerContract maps the response type to that serializer and to the read
 * and write method names.
 */
namespace Ion.Services.Web.OnVif.Event.Serializers.GetEventPropertiesResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderGetEventPropertiesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// The id fields hold NameTable-atomized names set by InitIDs. They are compared by
        /// reference with Reader.LocalName and Reader.NamespaceURI.
        /// </summary>
        private string id7_TopicSet;
        
        private string id5_FixedTopicSet;
        
        /// <summary>
        /// Set by InitIDs to the ONVIF events namespace.
        /// </summary>
        private string id2_Item;
        
        private string id3_Item;
        
        private string id13_TopicSetType;
        
        private string id12_MessageContentSchemaLocation;
        
        private string id9_TopicExpressionDialect;
        
        /// <summary>
        /// Set by InitIDs to the lowercase documentation element name, as distinct from
        /// id15_Documentation, which is the type name.
        /// </summary>
        private string id14_documentation;
        
        private string id8_Item;
        
        private string id11_Item;
        
        private string id4_TopicNamespaceLocation;
        
        private string id10_MessageContentFilterDialect;
        
        private string id1_GetEventPropertiesResponse;
        
        private string id15_Documentation;
        
        /// <summary>
        /// Set by InitIDs to the WS-BaseNotification b-2 namespace.
        /// </summary>
        private string id6_Item;
        
        /// <summary>
        /// Public entry point. It returns the parsed response, or null when the reader is not
        /// positioned on an element.
        /// </summary>
        public object Read10_GetEventPropertiesResponse() {
            object o = null;
            // Skips the XML declaration, comments and whitespace so the root element can be
            // tested.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_GetEventPropertiesResponse) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read9_GetEventPropertiesResponse(false, false);
                }
                else {
                    // A root element with any other name or namespace is rejected with an
                    // exception rather than skipped.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content, such as end of input, goes to UnknownNode, and o stays
                // null.
                this.UnknownNode(null, @"http://www.onvif.org/ver10/events/wsdl:GetEventPropertiesResponse");
            }
            return o;
        }
        
        /// <summary>
        /// Parses one response element. Read10 passes checkType false, so no xsi:type is read on
        /// that path.
        /// </summary>
        private Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse Read9_GetEventPropertiesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null))) 
                        && ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                        || (object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            // Each repeated child is collected into an array with a separate count.
            // EnsureArrayIndex grows the array as needed, and ShrinkArray later trims it to the
            // count.
            Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse o = new Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse();
            string[] a_0 = null;
            int ca_0 = 0;
            string[] a_1 = null;
            int ca_1 = 0;
            string[] a_2 = null;
            int ca_2 = 0;
            string[] a_3 = null;
            int ca_3 = 0;
            string[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlElement[] a_5 = null;
            int ca_5 = 0;
            // Only indices 1 and 2 are used. They make FixedTopicSet and TopicSet single-valued,
            // so a second occurrence of either falls through to the Any catch-all.
            bool[] paramsRead = new bool[8];
            // Attributes other than namespace declarations are not stored; each one goes to
            // UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing element has no children, so every array property is set from its
            // still-null buffer before returning.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.TopicNamespaceLocation = ((string[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(string), true)));
                o.TopicExpressionDialect = ((string[])(ShrinkArray(((System.Array)(a_1)), ca_1, typeof(string), true)));
                o.MessageContentFilterDialect = ((string[])(ShrinkArray(((System.Array)(a_2)), ca_2, typeof(string), true)));
                o.ProducerPropertiesFilterDialect = ((string[])(ShrinkArray(((System.Array)(a_3)), ca_3, typeof(string), true)));
                o.MessageContentSchemaLocation = ((string[])(ShrinkArray(((System.Array)(a_4)), ca_4, typeof(string), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_5)), ca_5, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // CheckReaderCount uses these two counters to detect a loop pass that did not move the
            // reader forward.
            int whileIterations0 = 0;
            int readerCount0 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Tests run in this order, and both name and namespace must match. An element
                    // with a known name in a different namespace ends up in Any.
                    if ((((object)(Reader.LocalName) == (object)(this.id4_TopicNamespaceLocation)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        a_0 = ((string[])(EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(string))));
                        // Repeated elements are appended. For example, three
                        // TopicNamespaceLocation children leave ca_0 at 3, and ShrinkArray yields
                        // a 3-item array. CollapseWhitespace normalizes each value.
                        a_0[ca_0++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id5_FixedTopicSet))
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        // XmlConvert.ToBoolean accepts true, false, 1 or 0. Any other text throws
                        // a FormatException.
                        o.FixedTopicSet = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id7_TopicSet))
                                && ((object)(Reader.NamespaceURI) == (object)(this.id8_Item)))) {
                        o.TopicSet = this.Read8_TopicSetType(false, false);
                        paramsRead[2] = true;
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id9_TopicExpressionDialect)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        a_1 = ((string[])(EnsureArrayIndex(((System.Array)(a_1)), ca_1, typeof(string))));
                        a_1[ca_1++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id10_MessageContentFilterDialect)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        a_2 = ((string[])(EnsureArrayIndex(((System.Array)(a_2)), ca_2, typeof(string))));
                        a_2[ca_2++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id11_Item)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        a_3 = ((string[])(EnsureArrayIndex(((System.Array)(a_3)), ca_3, typeof(string))));
                        a_3[ca_3++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else if ((((object)(Reader.LocalName) == (object)(this.id12_MessageContentSchemaLocation)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        a_4 = ((string[])(EnsureArrayIndex(((System.Array)(a_4)), ca_4, typeof(string))));
                        a_4[ca_4++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else {
                        // Every unmatched element is kept as a raw XmlElement, so unknown content
                        // survives the read.
                        a_5 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(a_5)), ca_5, typeof(System.Xml.XmlElement))));
                        a_5[ca_5++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element nodes inside the response, such as stray text, are passed to
                    // UnknownNode along with the list of expected names.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/events/wsdl:TopicNamespaceLocation, http://docs.oasis-open.org/wsn/b-2:FixedTopicSet, http://docs.oasis-open.org/wsn/t-1:TopicSet, http://docs.oasis-open.org/wsn/b-2:TopicExpressionDialect, http://www.onvif.org/ver10/events/wsdl:MessageContentFilterDialect, http://www.onvif.org/ver10/events/wsdl:ProducerPropertiesFilterDialect, http://www.onvif.org/ver10/events/wsdl:MessageContentSchemaLocation");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // When a kind of child never appeared, its buffer is still null, and ShrinkArray,
            // given isNullable true, leaves that property null instead of an empty array.
            o.TopicNamespaceLocation = ((string[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(string), true)));
            o.TopicExpressionDialect = ((string[])(ShrinkArray(((System.Array)(a_1)), ca_1, typeof(string), true)));
            o.MessageContentFilterDialect = ((string[])(ShrinkArray(((System.Array)(a_2)), ca_2, typeof(string), true)));
            o.ProducerPropertiesFilterDialect = ((string[])(ShrinkArray(((System.Array)(a_3)), ca_3, typeof(string), true)));
            o.MessageContentSchemaLocation = ((string[])(ShrinkArray(((System.Array)(a_4)), ca_4, typeof(string), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_5)), ca_5, typeof(System.Xml.XmlElement), true)));
            // Consumes the closing tag so the reader ends just past this element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses a TopicSet. Unlike the response element, its attributes are kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.TopicSetType Read8_TopicSetType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null))) 
                        && ((((object)(xsiType.Name) != (object)(this.id13_TopicSetType)) 
                        || (object)(xsiType.Namespace) != (object)(this.id8_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.TopicSetType o = new Ion.Services.Web.OnVif.Common.TopicSetType();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Each non-xmlns attribute is materialized as an XmlAttribute from Document,
                    // passed to ParseWsdlArrayType, and appended to the AnyAttr buffer.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_0 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute))));
                    a_0[ca_0++] = attr;
                }
            }
            // AnyAttr and Any are set here and again on each exit path. The final assignment after
            // the loop includes elements collected in a_1.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlElement), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first documentation element in the t-1 namespace is parsed as
                    // Documentation. Later ones, and all other elements, go to Any.
                    if ((((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id14_documentation)))
                                && ((object)(Reader.NamespaceURI) == (object)(this.id8_Item)))) {
                        o.documentation = this.Read2_Documentation(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        a_1 = ((System.Xml.XmlElement[])(EnsureArrayIndex(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlElement))));
                        a_1[ca_1++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://docs.oasis-open.org/wsn/t-1:documentation");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(((System.Array)(a_1)), ca_1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads documentation as mixed content: child elements and text are both kept in Any, in
        /// document order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Documentation Read2_Documentation(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null))) 
                        && ((((object)(xsiType.Name) != (object)(this.id15_Documentation)) 
                        || (object)(xsiType.Namespace) != (object)(this.id8_Item)))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Documentation o = new Ion.Services.Web.OnVif.Common.Documentation();
            System.Xml.XmlNode[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Attributes on documentation are not stored.
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlNode[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlNode), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlNode[])(EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlNode))));
                    a_0[ca_0++] = ReadXmlNode(false);
                }
                else if (((((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace)) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))) {
                    a_0 = ((System.Xml.XmlNode[])(EnsureArrayIndex(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlNode))));
                    a_0[ca_0++] = Document.CreateTextNode(Reader.ReadString());
                }
                else {
                    // Other node kinds, such as processing instructions, go to UnknownNode.
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = ((System.Xml.XmlNode[])(ShrinkArray(((System.Array)(a_0)), ca_0, typeof(System.Xml.XmlNode), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered, so all reading goes through the methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// NameTable.Add returns the single stored instance for each string. Because the reader
        /// hands back those same instances for matching names, the Read methods can compare by
        /// reference.
        /// </summary>
        protected override void InitIDs() {
            this.id7_TopicSet = Reader.NameTable.Add(@"TopicSet");
            this.id5_FixedTopicSet = Reader.NameTable.Add(@"FixedTopicSet");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/events/wsdl");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id13_TopicSetType = Reader.NameTable.Add(@"TopicSetType");
            this.id12_MessageContentSchemaLocation = Reader.NameTable.Add(@"MessageContentSchemaLocation");
            this.id9_TopicExpressionDialect = Reader.NameTable.Add(@"TopicExpressionDialect");
            this.id14_documentation = Reader.NameTable.Add(@"documentation");
            this.id8_Item = Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/t-1");
            this.id11_Item = Reader.NameTable.Add(@"ProducerPropertiesFilterDialect");
            this.id4_TopicNamespaceLocation = Reader.NameTable.Add(@"TopicNamespaceLocation");
            this.id10_MessageContentFilterDialect = Reader.NameTable.Add(@"MessageContentFilterDialect");
            this.id1_GetEventPropertiesResponse = Reader.NameTable.Add(@"GetEventPropertiesResponse");
            this.id15_Documentation = Reader.NameTable.Add(@"Documentation");
            this.id6_Item = Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
        }
    }
    
    /// <summary>
    /// Supplies the reader and writer factories that XmlSerializer calls before running Deserialize
    /// or Serialize.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetEventPropertiesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetEventPropertiesResponse();
        }
    }
    
    public sealed class GetEventPropertiesResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Only checks whether the reader sits on a GetEventPropertiesResponse start element in the
        /// events namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetEventPropertiesResponse", @"http://www.onvif.org/ver10/events/wsdl");
        }
        
        /// <summary>
        /// The cast assumes the writer came from XmlSerializer1.CreateWriter.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetEventPropertiesResponse)(writer)).Write10_GetEventPropertiesResponse(objectToSerialize);
        }
        
        /// <summary>
        /// Returns null when the input is not positioned on an element, as Read10 does.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetEventPropertiesResponse)(reader)).Read10_GetEventPropertiesResponse();
        }
    }
    
    /// <summary>
    /// Maps the response type to its serializer and its read and write method names for
    /// XmlSerializer's lookups.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// The three tables are built lazily on first access and then reused.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;

        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access creates a new reader, so callers do not share reader state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetEventPropertiesResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetEventPropertiesResponse();
            }
        }
        
        /// <summary>
        /// The key joins the type name with the element namespace and related settings. The value
        /// names the method used for that mapping.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse:http://www.onvif.org/ver10/events/wsdl::False:"] = @"Read10_GetEventPropertiesResponse";
                    // The table is filled in a local and stored in the field only once complete,
                    // so the field never points at a half-built table.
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
                    _tmp["Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse:http://www.onvif.org/ver10/events/wsdl::False:"] = @"Write10_GetEventPropertiesResponse";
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
                    // Unlike the indexer used in the other two tables, Add throws on a duplicate
                    // key.
                    _tmp.Add("Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse:http://www.onvif.org/ver10/events/wsdl::False:", new GetEventPropertiesResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact response type matches; derived types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Any other type gets null, consistent with CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Event.GetEventPropertiesResponse))) {
                return new GetEventPropertiesResponseSerializer();
            }
            return null;
        }
    }
}
