/*
 * Reads a GetSerialPortConfigurationOptionsResponse from XML and supplies the serializer classes
 * that connect this reader to XmlSerializer. Read5_Item checks the root element, Read4_Item reads
 * its one SerialPortOptions child, and Read3 fills the options object from a token attribute and
 * four list elements. Read1 turns parity text into ParityBit values. Element and namespace names
 * are compared by reference against strings that InitIDs adds to the reader's name table, so
 * InitIDs must have run before any Read method. The serializer and contract classes route the
 * response type to these reader methods and hand out reader and writer instances.
 */
namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.GetSerialPortConfigurationOptionsResponse {
    using System.Xml.Serialization;
    
    public class XmlSerializationReaderGetSerialPortConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the name-table copy of one element, attribute or namespace name, set
        /// in InitIDs. The reference comparisons in the Read methods depend on these exact
        /// instances.
        /// </summary>
        private string id8_Items;
        
        private string id10_ParityBitList;
        
        private string id1_Item;
        
        private string id11_CharacterLengthList;
        
        private string id2_Item;
        
        private string id7_BaudRateList;
        
        private string id5_SerialPortConfigurationOptions;
        
        private string id6_token;
        
        private string id3_Item;
        
        private string id4_SerialPortOptions;
        
        private string id9_Item;
        
        private string id12_StopBitList;
        
        /// <summary>
        /// Entry point for deserialization. A root element other than
        /// GetSerialPortConfigurationOptionsResponse in the deviceIO namespace throws. If the
        /// reader is not on an element, the node goes to UnknownNode and the method returns null.
        /// </summary>
        public object Read5_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference equality works here because the reader returns names already added to
                // the same name table that InitIDs used.
                if (((object)(Reader.LocalName) == (object)(this.id1_Item) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read4_Item(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver10/deviceIO/wsdl:GetSerialPortConfigurationOptionsRespo" +
                        "nse");
            }
            return (object)(o);
        }
        
        /// <summary>
        /// Builds the response object. Read5_Item passes checkType false, so the xsi:type check
        /// below only runs for callers that ask for it.
        /// </summary>
        private Ion.Services.Web.OnVif.DeviceIO.GetSerialPortConfigurationOptionsResponse Read4_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if ((((object)(xsiType) == (object)(null)) 
                            || ((object)(xsiType.Name) == (object)(this.id3_Item) && (object)(xsiType.Namespace) == (object)(this.id2_Item)))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.DeviceIO.GetSerialPortConfigurationOptionsResponse o = new Ion.Services.Web.OnVif.DeviceIO.GetSerialPortConfigurationOptionsResponse();
            System.Boolean[] paramsRead = new System.Boolean[1];
            // Any attribute on the response element other than a namespace declaration is reported
            // as unknown and not stored.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    this.UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty response element yields an object whose SerialPortOptions is left unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            
            int whileIterations3 = 0;
            int readerCount3 = base.ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // paramsRead[0] allows only the first SerialPortOptions child to be read. A
                    // second one fails this test and is sent to UnknownNode instead of overwriting
                    // the first.
                    if ((((object)(Reader.LocalName) == (object)(this.id4_SerialPortOptions) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item)) 
                                && (paramsRead[0] == false))) {
                        o.SerialPortOptions = this.Read3_SerialPortConfigurationOptions(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        this.UnknownNode((object)o, "http://www.onvif.org/ver10/deviceIO/wsdl:SerialPortOptions");
                    }
                }
                else {
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/deviceIO/wsdl:SerialPortOptions");
                }
                Reader.MoveToContent();
                // CheckReaderCount stops the loop if an iteration fails to move the reader
                // forward, which guards against spinning forever on an unhandled node.
                base.CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            base.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Fills a SerialPortConfigurationOptions from the token attribute, the four list elements
        /// and any other elements or attributes. Each list is collected into a buffer and trimmed
        /// to its count with ShrinkArray.
        /// </summary>
        private Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions Read3_SerialPortConfigurationOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if ((((object)(xsiType) == (object)(null)) 
                            || ((object)(xsiType.Name) == (object)(this.id5_SerialPortConfigurationOptions) && (object)(xsiType.Namespace) == (object)(this.id2_Item)))) {
                }
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions o = new Ion.Services.Web.OnVif.DeviceIO.SerialPortConfigurationOptions();
            int[] a_1_0 = null;
            int ca_1_0 = 0;
            ParityBit[] a_2_0 = null;
            int ca_2_0 = 0;
            int[] a_3_0 = null;
            int ca_3_0 = 0;
            float[] a_5_0 = null;
            int ca_5_0 = 0;
            System.Xml.XmlElement[] a_6 = null;
            int ca_6 = 0;
            System.Xml.XmlAttribute[] a_7 = null;
            int ca_7 = 0;
            // Only slot 5 of paramsRead is used, to let the token attribute be taken once. The
            // list elements have no such guard.
            System.Boolean[] paramsRead = new System.Boolean[7];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[5] 
                            && ((object)(Reader.LocalName) == (object)(this.id6_token) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    // The first token attribute sets o.token. Any further attribute, including
                    // another token match after the first, falls through to the next branch.
                    o.token = Reader.Value;
                    paramsRead[5] = true;
                }
                else if (!this.IsXmlnsAttribute(Reader.Name)) {
                    // Attributes other than token and namespace declarations are read as
                    // XmlAttribute nodes and appended to the buffer that later becomes AnyAttr.
                    // EnsureArrayIndex grows the buffer when ca_7 reaches its length.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                    base.ParseWsdlArrayType(attr);
                    a_7 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_7, ca_7, typeof(System.Xml.XmlAttribute))));
                    a_7[ca_7++] = attr;
                }
            }
            // These assignments run before any child element is read, while the list buffers are
            // still empty. Child elements read below overwrite each list they contain.
            o.BaudRateList = ((int[])(this.ShrinkArray(a_1_0, ca_1_0, typeof(int), true)));
            o.ParityBitList = ((ParityBit[])(this.ShrinkArray(a_2_0, ca_2_0, typeof(ParityBit), true)));
            o.CharacterLengthList = ((int[])(this.ShrinkArray(a_3_0, ca_3_0, typeof(int), true)));
            o.StopBitList = ((float[])(this.ShrinkArray(a_5_0, ca_5_0, typeof(float), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For an empty element only attributes exist, so AnyAttr and Any are set from the
            // attribute pass and the object is returned.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            
            int whileIterations8 = 0;
            int readerCount8 = base.ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id7_BaudRateList) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // If xsi:nil is set on BaudRateList, the branch is skipped and
                        // BaudRateList keeps the value assigned earlier.
                        if (!(this.ReadNull())) {
                            int[] a_1_0_0 = null;
                            int ca_1_0_0 = 0;
                            
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                
                                int whileIterations3 = 0;
                                int readerCount3 = base.ReaderCount;
                                while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None)) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        // Baud rate items must be Items elements in the ONVIF
                                        // schema namespace (id9_Item), not the deviceIO namespace.
                                        // Other children are reported as unknown and skipped.
                                        if (((object)(Reader.LocalName) == (object)(this.id8_Items) 
                                                    && (object)(Reader.NamespaceURI) == (object)(this.id9_Item))) {
                                            a_1_0_0 = ((int[])(this.EnsureArrayIndex(a_1_0_0, ca_1_0_0, typeof(int))));
                                            // Each item's text is parsed with XmlConvert.ToInt32.
                                            // For example, Items values 9600 and 19200 give [9600,
                                            // 19200], and text that is not an integer throws.
                                            a_1_0_0[ca_1_0_0++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                        }
                                        else {
                                            this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                    }
                                    Reader.MoveToContent();
                                    base.CheckReaderCount(ref whileIterations3, ref readerCount3);
                                }
                                this.ReadEndElement();
                            }
                            // The list is trimmed to the number of items read. A later
                            // BaudRateList element would replace this value rather than add to it.
                            o.BaudRateList = ((int[])(this.ShrinkArray(a_1_0_0, ca_1_0_0, typeof(int), false)));
                        }
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id10_ParityBitList) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        if (!(this.ReadNull())) {
                            ParityBit[] a_2_0_0 = null;
                            int ca_2_0_0 = 0;
                            
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                
                                int whileIterations4 = 0;
                                int readerCount4 = base.ReaderCount;
                                while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None)) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        // Unlike the other three lists, ParityBitList items are
                                        // matched in the deviceIO namespace (id2_Item).
                                        if (((object)(Reader.LocalName) == (object)(this.id8_Items) 
                                                    && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                                            a_2_0_0 = ((ParityBit[])(this.EnsureArrayIndex(a_2_0_0, ca_2_0_0, typeof(ParityBit))));
                                            // Each parity item's text goes through
                                            // Read1_ParityBit, so an unrecognised value stops the
                                            // whole read with an exception.
                                            a_2_0_0[ca_2_0_0++] = this.Read1_ParityBit(Reader.ReadElementString());
                                        }
                                        else {
                                            this.UnknownNode(null, "http://www.onvif.org/ver10/deviceIO/wsdl:Items");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, "http://www.onvif.org/ver10/deviceIO/wsdl:Items");
                                    }
                                    Reader.MoveToContent();
                                    base.CheckReaderCount(ref whileIterations4, ref readerCount4);
                                }
                                this.ReadEndElement();
                            }
                            o.ParityBitList = ((ParityBit[])(this.ShrinkArray(a_2_0_0, ca_2_0_0, typeof(ParityBit), false)));
                        }
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id11_CharacterLengthList) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        if (!(this.ReadNull())) {
                            int[] a_3_0_0 = null;
                            int ca_3_0_0 = 0;
                            
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                
                                int whileIterations5 = 0;
                                int readerCount5 = base.ReaderCount;
                                while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None)) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        // Character length items follow the same rules as baud
                                        // rates: Items elements in the schema namespace, parsed as
                                        // Int32.
                                        if (((object)(Reader.LocalName) == (object)(this.id8_Items) 
                                                    && (object)(Reader.NamespaceURI) == (object)(this.id9_Item))) {
                                            a_3_0_0 = ((int[])(this.EnsureArrayIndex(a_3_0_0, ca_3_0_0, typeof(int))));
                                            a_3_0_0[ca_3_0_0++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                        }
                                        else {
                                            this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                    }
                                    Reader.MoveToContent();
                                    base.CheckReaderCount(ref whileIterations5, ref readerCount5);
                                }
                                this.ReadEndElement();
                            }
                            o.CharacterLengthList = ((int[])(this.ShrinkArray(a_3_0_0, ca_3_0_0, typeof(int), false)));
                        }
                    }
                    else if (((object)(Reader.LocalName) == (object)(this.id12_StopBitList) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        if (!(this.ReadNull())) {
                            float[] a_5_0_0 = null;
                            int ca_5_0_0 = 0;
                            
                            if (Reader.IsEmptyElement) {
                                Reader.Skip();
                            }
                            else {
                                Reader.ReadStartElement();
                                Reader.MoveToContent();
                                
                                int whileIterations6 = 0;
                                int readerCount6 = base.ReaderCount;
                                while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement & Reader.NodeType != System.Xml.XmlNodeType.None)) {
                                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                        // Stop bit items are Items elements in the schema
                                        // namespace, parsed with XmlConvert.ToSingle, so "1.5"
                                        // becomes 1.5f.
                                        if (((object)(Reader.LocalName) == (object)(this.id8_Items) 
                                                    && (object)(Reader.NamespaceURI) == (object)(this.id9_Item))) {
                                            a_5_0_0 = ((float[])(this.EnsureArrayIndex(a_5_0_0, ca_5_0_0, typeof(float))));
                                            a_5_0_0[ca_5_0_0++] = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                                        }
                                        else {
                                            this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                        }
                                    }
                                    else {
                                        this.UnknownNode(null, "http://www.onvif.org/ver10/schema:Items");
                                    }
                                    Reader.MoveToContent();
                                    base.CheckReaderCount(ref whileIterations6, ref readerCount6);
                                }
                                this.ReadEndElement();
                            }
                            o.StopBitList = ((float[])(this.ShrinkArray(a_5_0_0, ca_5_0_0, typeof(float), false)));
                        }
                    }
                    else {
                        // Any element that is not one of the four list names is kept whole as an
                        // XmlElement in the buffer that becomes Any. It is not rejected.
                        a_6 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a_6, ca_6, typeof(System.Xml.XmlElement))));
                        a_6[ca_6++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content such as text is reported as unknown, and the message
                    // lists the four expected list elements.
                    this.UnknownNode((object)o, "http://www.onvif.org/ver10/deviceIO/wsdl:BaudRateList, http://www.onvif.org/ver10/deviceIO/" +
                            "wsdl:ParityBitList, http://www.onvif.org/ver10/deviceIO/wsdl:CharacterLengthList" +
                            ", http://www.onvif.org/ver10/deviceIO/wsdl:StopBitList");
                }
                Reader.MoveToContent();
                base.CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            // AnyAttr and Any are set again after the loop so that Any includes the extra elements
            // collected while reading children.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(this.ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Matching is exact and case-sensitive. For example, "Even" gives ParityBit.Even, while
        /// "even" or an empty item throws CreateUnknownConstantException.
        /// </summary>
        private ParityBit Read1_ParityBit(string s) {
            switch (s) {
                case @"None":
                    return ParityBit.None;
                case @"Even":
                    return ParityBit.Even;
                case @"Odd":
                    return ParityBit.Odd;
                case @"Mark":
                    return ParityBit.Mark;
                case @"Space":
                    return ParityBit.Space;
                case @"Extended":
                    return ParityBit.Extended;
                default:
                    throw base.CreateUnknownConstantException(s, typeof(ParityBit));
            }
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name the Read methods compare against to the reader's name table. The
        /// returned instances are the ones the reference comparisons rely on, so this must run
        /// before reading.
        /// </summary>
        protected override void InitIDs() {
            this.id8_Items = Reader.NameTable.Add(@"Items");
            this.id10_ParityBitList = Reader.NameTable.Add(@"ParityBitList");
            this.id1_Item = Reader.NameTable.Add(@"GetSerialPortConfigurationOptionsResponse");
            this.id11_CharacterLengthList = Reader.NameTable.Add(@"CharacterLengthList");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/deviceIO/wsdl");
            this.id7_BaudRateList = Reader.NameTable.Add(@"BaudRateList");
            this.id5_SerialPortConfigurationOptions = Reader.NameTable.Add(@"SerialPortConfigurationOptions");
            this.id6_token = Reader.NameTable.Add(@"token");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id4_SerialPortOptions = Reader.NameTable.Add(@"SerialPortOptions");
            this.id9_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id12_StopBitList = Reader.NameTable.Add(@"StopBitList");
        }

        public XmlSerializationReaderGetSerialPortConfigurationOptionsResponse() {
        }
    }
    /// <summary>
    /// Base serializer that pairs the reader defined here with the writer class of the same
    /// response type.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetSerialPortConfigurationOptionsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetSerialPortConfigurationOptionsResponse();
        }

        protected XmlSerializer1() {
        }
    }
    public sealed class GetSerialPortConfigurationOptionsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Deserialization is offered only when the reader is positioned on a
        /// GetSerialPortConfigurationOptionsResponse start element in the deviceIO namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetSerialPortConfigurationOptionsResponse", @"http://www.onvif.org/ver10/deviceIO/wsdl");
        }
        
        /// <summary>
        /// Casts the writer to the matching writer type and passes the object to its Write5_Item.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetSerialPortConfigurationOptionsResponse)(writer)).Write5_Item(objectToSerialize);
        }
        
        /// <summary>
        /// Casts the reader to the reader defined here and returns the result of Read5_Item.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetSerialPortConfigurationOptionsResponse)(reader)).Read5_Item();
        }

        public GetSerialPortConfigurationOptionsResponseSerializer() {
        }
    }
    /// <summary>
    /// Maps the one supported type, GetSerialPortConfigurationOptionsResponse, to its reader and
    /// writer methods and to a serializer instance. XmlSerializer uses this mapping to find the
    /// handwritten serializer instead of building one at runtime.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access creates a new reader instance, so readers are never shared between calls.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetSerialPortConfigurationOptionsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetSerialPortConfigurationOptionsResponse();
            }
        }
        
        /// <summary>
        /// The table is built on first access and then reused. Its one key joins the type name and
        /// the deviceIO namespace, and it maps to the name of the top-level read method.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.DeviceIO.GetSerialPortConfigurationOptionsResponse:http://www.onvif.org/ver10/deviceIO/wsdl::False:"] = "Read5_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Built the same way as ReadMethods, with the same key mapped to the top-level write
        /// method name.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.DeviceIO.GetSerialPortConfigurationOptionsResponse:http://www.onvif.org/ver10/deviceIO/wsdl::False:"] = "Write5_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Maps the same key to a serializer instance, created once on first access and then
        /// returned from the table.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.DeviceIO.GetSerialPortConfigurationOptionsResponse:http://www.onvif.org/ver10/deviceIO/wsdl::False:", new GetSerialPortConfigurationOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact response type is accepted; any other type, including a subclass, returns
        /// false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.DeviceIO.GetSerialPortConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the response type and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.DeviceIO.GetSerialPortConfigurationOptionsResponse))) {
                return new GetSerialPortConfigurationOptionsResponseSerializer();
            }
            return null;
        }

        public XmlSerializerContract() {
        }
    }
}
