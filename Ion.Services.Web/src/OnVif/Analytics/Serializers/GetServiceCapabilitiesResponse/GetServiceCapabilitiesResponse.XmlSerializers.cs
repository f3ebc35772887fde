/*
 * Reads an ONVIF analytics GetServiceCapabilitiesResponse from XML and exposes it through the
 * XmlSerializer plumbing. Deserialize calls Read4, which checks the root element's name and
 * namespace and delegates to Read3. Read3 keeps at most one Capabilities child, which it reads
 * through Read2. Read2 maps five boolean attributes onto paired value and Specified properties and
 * keeps any other attributes and child elements as raw XML nodes. All name checks compare string
 * references against atoms that InitIDs adds to the reader's NameTable, and XmlSerializerContract
 * registers the typed serializer for the response type.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetServiceCapabilitiesResponse {
    using System.Xml.Serialization;

    public class XmlSerializationReaderGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Each id field holds a string that InitIDs atomizes in Reader.NameTable. The Read methods
        /// compare Reader.LocalName and NamespaceURI against these fields by reference, which works
        /// only because the reader returns atoms from that same table.
        /// </summary>
        private string id6_AnalyticsModuleSupport;
        private string id1_GetServiceCapabilitiesResponse;
        private string id7_Item;
        private string id8_RuleOptionsSupported;
        private string id2_Item;
        private string id3_Item;
        private string id9_Item;
        private string id5_RuleSupport;
        private string id4_Capabilities;

        /// <summary>
        /// Entry point used by Deserialize. It returns the parsed response and throws when the
        /// first element has another name or namespace. When MoveToContent lands on no element, for
        /// example at the end of input, it reports to UnknownNode and returns null.
        /// </summary>
        public object Read4_GetServiceCapabilitiesResponse() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                if ((object)Reader.LocalName == (object)id1_GetServiceCapabilitiesResponse && (object)Reader.NamespaceURI == (object)id2_Item) {
                    o = Read3_GetServiceCapabilitiesResponse(false, true);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver20/analytics/wsdl:GetServiceCapabilitiesResponse");
            }
            return (object)o;
        }

        private global::Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse Read3_GetServiceCapabilitiesResponse(bool isNullable, bool checkType) {
            // Read4 passes checkType true, so an xsi:type on the element is read here. It passes
            // isNullable false, so ReadNull is skipped and isNull stays false.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if ((object)(xsiType) == null) {
            }
            else {
                if (((object)xsiType.Name != (object)id3_Item) || ((object)xsiType.Namespace != (object)id2_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            }

            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse o;
            o = new global::Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse();
            // paramsRead[0] records whether Capabilities has already been read, so only the first
            // Capabilities child is kept.
            bool[] paramsRead = new bool[1];
            // The response type has no attributes of its own, so every attribute other than an
            // xmlns declaration is passed to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty element such as <GetServiceCapabilitiesResponse/> yields a response whose
            // Capabilities is never assigned.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Loops over child nodes until the end tag. A second Capabilities element, any other
            // element and any non-element node such as text are all handed to UnknownNode.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((object)Reader.LocalName == (object)id4_Capabilities) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        if (!paramsRead[0]) {
                            {
                                o.@Capabilities = Read2_Capabilities1(false, true);
                            }
                            paramsRead[0] = true;
                        }
                        else
                            UnknownNode((object)o, @"http://www.onvif.org/ver20/analytics/wsdl:Capabilities");
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver20/analytics/wsdl:Capabilities");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver20/analytics/wsdl:Capabilities");
                }
                Reader.MoveToContent();
                // CheckReaderCount guards the loop against spinning when an iteration fails to
                // move the reader forward.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the end tag so that the reader is left positioned after the response
            // element for the caller.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds Capabilities1 from the Capabilities element. Five named attributes become
        /// booleans, other attributes go to AnyAttr, and every child element goes to Any as an
        /// XmlElement. a_26/ca_26 and a_27/ca_27 are the growable buffers and their used counts.
        /// </summary>
        private Capabilities1 Read2_Capabilities1(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if ((object)(xsiType) == null) {
            }
            else {
                if (((object)xsiType.Name != (object)id4_Capabilities) || ((object)xsiType.Namespace != (object)id2_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            }

            if (isNull) return null;
            Capabilities1 o;
            o = new Capabilities1();
            System.Xml.XmlElement[] a_26 = null;
            int ca_26 = 0;
            System.Xml.XmlAttribute[] a_27 = null;
            int ca_27 = 0;
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_RuleSupport) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
                    // XmlConvert.ToBoolean accepts true, false, 1 and 0 and throws FormatException
                    // for anything else. For RuleSupport="1", RuleSupport becomes true and
                    // RuleSupportSpecified true. When the attribute is absent, the Specified flag
                    // is not set here, so callers can tell absence from an explicit false.
                    o.@RuleSupport = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.@RuleSupportSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id6_AnalyticsModuleSupport) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@AnalyticsModuleSupport = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.@AnalyticsModuleSupportSpecified = true;
                    paramsRead[2] = true;
                }
                else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id7_Item) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@CellBasedSceneDescriptionSupported = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.@CellBasedSceneDescriptionSupportedSpecified = true;
                    paramsRead[3] = true;
                }
                else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id8_RuleOptionsSupported) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@RuleOptionsSupported = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.@RuleOptionsSupportedSpecified = true;
                    paramsRead[4] = true;
                }
                else if (!paramsRead[5] && ((object)Reader.LocalName == (object)id9_Item) && ((object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.@AnalyticsModuleOptionsSupported = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.@AnalyticsModuleOptionsSupportedSpecified = true;
                    paramsRead[5] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_27 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_27, ca_27, typeof(System.Xml.XmlAttribute)); a_27[ca_27++] = attr;
                }
            }
            // ShrinkArray trims each buffer to its count, or returns null when nothing was
            // collected, so Any and AnyAttr end up null rather than empty. Assigning here, before
            // the empty-element check, also covers the early return below.
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_26, ca_26, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_27, ca_27, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_27, ca_27, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_26, ca_26, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            // Every element child, whatever its name or namespace, is read whole by ReadXmlNode
            // into the Any buffer. Text and other non-element content is reported to UnknownNode.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    a_26 = (System.Xml.XmlElement[])EnsureArrayIndex(a_26, ca_26, typeof(System.Xml.XmlElement)); a_26[ca_26++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // Reassigned after the loop because a_26 only gains entries inside it, so the earlier
            // assignment saw no child elements.
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_27, ca_27, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_26, ca_26, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Called by the base reader before reading. Adding each name to Reader.NameTable returns
        /// the shared atom that the later reference comparisons rely on. id2_Item is the analytics
        /// namespace used for elements, and id3_Item is the namespace matched for the five
        /// attributes.
        /// </summary>
        protected override void InitIDs() {
            id6_AnalyticsModuleSupport = Reader.NameTable.Add(@"AnalyticsModuleSupport");
            id1_GetServiceCapabilitiesResponse = Reader.NameTable.Add(@"GetServiceCapabilitiesResponse");
            id7_Item = Reader.NameTable.Add(@"CellBasedSceneDescriptionSupported");
            id8_RuleOptionsSupported = Reader.NameTable.Add(@"RuleOptionsSupported");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/analytics/wsdl");
            id3_Item = Reader.NameTable.Add(@"");
            id9_Item = Reader.NameTable.Add(@"AnalyticsModuleOptionsSupported");
            id5_RuleSupport = Reader.NameTable.Add(@"RuleSupport");
            id4_Capabilities = Reader.NameTable.Add(@"Capabilities");
        }
    }

    /// <summary>
    /// Pairs the reader above with XmlSerializationWriterGetServiceCapabilitiesResponse, so the
    /// casts in GetServiceCapabilitiesResponseSerializer hold for the instances these factories
    /// create.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetServiceCapabilitiesResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetServiceCapabilitiesResponse();
        }
    }

    public sealed class GetServiceCapabilitiesResponseSerializer : XmlSerializer1 {

        /// <summary>
        /// Returns true only when the reader is on, or can move to, a
        /// GetServiceCapabilitiesResponse start element in the analytics namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver20/analytics/wsdl");
        }

        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetServiceCapabilitiesResponse)writer).Write4_GetServiceCapabilitiesResponse(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetServiceCapabilitiesResponse)reader).Read4_GetServiceCapabilitiesResponse();
        }
    }

    /// <summary>
    /// Maps the response type to its serializer and its read and write method names. All three
    /// tables share one key built from the type name, the analytics namespace and a False flag.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        private System.Collections.Hashtable readMethods = null;
        private System.Collections.Hashtable writeMethods = null;
        private System.Collections.Hashtable typedSerializers = null;

        /// <summary>
        /// Each access to Reader or Writer creates a fresh instance, so nothing is shared between
        /// calls.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetServiceCapabilitiesResponse(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetServiceCapabilitiesResponse(); } }

        public override System.Collections.Hashtable ReadMethods {
            get {
                // Built on first access and reused afterwards. The second null check keeps a table
                // that is already cached from being replaced.
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = @"Read4_GetServiceCapabilitiesResponse";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = @"Write4_GetServiceCapabilitiesResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Uses Add rather than the indexer, but the table has just been created, so
                    // the key cannot already be present.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/analytics/wsdl::False:", new GetServiceCapabilitiesResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Matches the exact type only, so a subclass of GetServiceCapabilitiesResponse gets false
        /// here and null from GetSerializer.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer instance on each call.
            if (type == typeof(global::Ion.Services.Web.OnVif.Analytics.GetServiceCapabilitiesResponse)) return new GetServiceCapabilitiesResponseSerializer();
            return null;
        }
    }
}
