/*
 * Parses a GetRuleOptionsResponse message, whose root element holds any number of RuleOptions
 * children, each read into a ConfigOptions. The entry method checks the root name and namespace
 * and calls the response reader, which gathers the RuleOptions into a growing array. The
 * ConfigOptions reader maps the RuleType, Name and Type attributes, keeps every other non-xmlns
 * attribute as a raw XmlAttribute, and stores child element content as an XmlElement. All name
 * checks compare references to strings InitIDs adds to the reader's name table. XmlSerializer1,
 * GetRuleOptionsResponseSerializer and XmlSerializerContract connect this reader and its writer to
 * XmlSerializer under one mapping key.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetRuleOptionsResponse {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderGetRuleOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Entry point. A GetRuleOptionsResponse root in the WSDL namespace is read, a root element
        /// with another name throws, and non-element content is reported to UnknownNode and gives
        /// null.
        /// </summary>
        public object Read4_GetRuleOptionsResponse() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object.ReferenceEquals(this.Reader.LocalName, this.id1_GetRuleOptionsResponse) 
                            && object.ReferenceEquals(this.Reader.NamespaceURI, this.id2_Item)) 
                            == true)) {
                    // isNullable false skips the xsi:nil check; checkType true makes any xsi:type
                    // attribute on the root be validated.
                    o = this.Read3_GetRuleOptionsResponse(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:GetRuleOptionsResponse");
            }
            return o;
        }
        
        /// <summary>
        /// Builds the response by collecting every RuleOptions child, in document order, into the
        /// RuleOptions array.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse Read3_GetRuleOptionsResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                // If an xsi:type attribute is present, it must match the id3_Item and id2_Item
                // atoms; any other type name throws.
                if (((object.ReferenceEquals(xsiType.Name, this.id3_Item) 
                                && object.ReferenceEquals(xsiType.Namespace, this.id2_Item)) 
                                == false)) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse o = new Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse();
            // a4 is a working buffer and ia4 the number of entries filled so far, so the buffer
            // may be longer than ia4 until it is trimmed.
            Ion.Services.Web.OnVif.Analytics.ConfigOptions[] a4 = null;
            int ia4 = 0;
            bool[] paramsRead = new bool[1];
            // The root carries no mapped attributes. Every attribute other than an xmlns
            // declaration goes to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // Moves back from the last attribute to the element so the empty-element check reads
            // the element itself.
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                // With no children, a4 is still null. ShrinkArray called with true then returns
                // null, so RuleOptions stays null rather than becoming an empty array.
                o.RuleOptions = ((Ion.Services.Web.OnVif.Analytics.ConfigOptions[])(this.ShrinkArray(a4, ia4, typeof(Ion.Services.Web.OnVif.Analytics.ConfigOptions), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = this.ReaderCount;
            // Runs until the closing tag or the end of input, with CheckReaderCount tracking each
            // pass against the reader count saved before the loop.
            for (
            ; ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None)); 
            ) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // RuleOptions may repeat, so no read-once flag is checked, unlike the
                    // single-valued fields of the GetRuleOptions reader.
                    if (((object.ReferenceEquals(this.Reader.LocalName, this.id4_RuleOptions) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id2_Item)) 
                                    == true)) {
                        // EnsureArrayIndex returns a4 unchanged while index ia4 fits, and a larger
                        // copy once ia4 reaches its length. The next line fills that slot and then
                        // increments ia4. With three RuleOptions children, ia4 goes 0, 1, 2, 3.
                        a4 = ((Ion.Services.Web.OnVif.Analytics.ConfigOptions[])(this.EnsureArrayIndex(a4, ia4, typeof(Ion.Services.Web.OnVif.Analytics.ConfigOptions))));
                        // Each child is read with checkType true, so an xsi:type on a RuleOptions
                        // element must name ConfigOptions in the WSDL namespace.
                        a4[ia4++] = this.Read2_ConfigOptions(false, true);
                    }
                    else {
                        this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:RuleOptions");
                    }
                }
                else {
                    // Text or other non-element content between children goes to UnknownNode with
                    // RuleOptions as the expected name.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:RuleOptions");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // Trims the buffer to exactly ia4 entries, so three children give an array of length 3
            // even if the buffer grew larger.
            o.RuleOptions = ((Ion.Services.Web.OnVif.Analytics.ConfigOptions[])(this.ShrinkArray(a4, ia4, typeof(Ion.Services.Web.OnVif.Analytics.ConfigOptions), true)));
            // Consumes the closing GetRuleOptionsResponse tag.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one ConfigOptions. Attributes are handled first, then child content, and AnyAttr
        /// is assigned on every exit path that follows the attribute loop.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.ConfigOptions Read2_ConfigOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((object.ReferenceEquals(xsiType.Name, this.id5_ConfigOptions) 
                                && object.ReferenceEquals(xsiType.Namespace, this.id2_Item)) 
                                == false)) {
                    // An xsi:type naming anything other than ConfigOptions in the WSDL namespace
                    // throws.
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Analytics.ConfigOptions o = new Ion.Services.Web.OnVif.Analytics.ConfigOptions();
            // a1 and ia1 collect the unmapped attributes in the same buffer-and-count way that a4
            // and ia4 collect RuleOptions.
            System.Xml.XmlAttribute[] a1 = null;
            int ia1 = 0;
            // Slots 1, 2 and 3 record that RuleType, Name and Type have been taken, so each mapped
            // attribute is assigned at most once.
            bool[] paramsRead = new bool[5];
            while (this.Reader.MoveToNextAttribute()) {
                // Each attribute is matched by local name plus the id3_Item namespace atom, and is
                // tried against RuleType, then Name, then Type before it falls to the catch-all
                // branch.
                if (((paramsRead[1] == false) 
                            && ((object.ReferenceEquals(this.Reader.LocalName, this.id6_RuleType) 
                                && object.ReferenceEquals(this.Reader.NamespaceURI, this.id3_Item)) == true))) {
                    // The attribute text is turned into an XmlQualifiedName, with its prefix
                    // resolved against the namespaces in scope on this element.
                    o.RuleType = this.ToXmlQualifiedName(this.Reader.Value);
                    paramsRead[1] = true;
                }
                else {
                    if (((paramsRead[2] == false) 
                                && ((object.ReferenceEquals(this.Reader.LocalName, this.id7_Name) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id3_Item)) == true))) {
                        o.Name = this.Reader.Value;
                        paramsRead[2] = true;
                    }
                    else {
                        if (((paramsRead[3] == false) 
                                    && ((object.ReferenceEquals(this.Reader.LocalName, this.id8_Type) 
                                        && object.ReferenceEquals(this.Reader.NamespaceURI, this.id3_Item)) == true))) {
                            o.Type = this.ToXmlQualifiedName(this.Reader.Value);
                            paramsRead[3] = true;
                        }
                        else {
                            // xmlns declarations are skipped. Any other attribute is materialised
                            // as an XmlAttribute node through the reader's Document and added to
                            // a1.
                            if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                                System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(this.Document.ReadNode(this.Reader)));
                                this.ParseWsdlArrayType(attr);
                                // Grows a1 when needed, the same way the RuleOptions buffer grows,
                                // and then the attribute is stored and ia1 advanced.
                                a1 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a1, ia1, typeof(System.Xml.XmlAttribute))));
                                a1[ia1++] = attr;
                            }
                        }
                    }
                }
            }
            // AnyAttr is set as soon as the attributes are read, holding exactly ia1 nodes, or
            // null when none were collected.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a1, ia1, typeof(System.Xml.XmlAttribute), true)));
            // Moves back to the element so the empty check and ReadStartElement act on it rather
            // than on an attribute.
            this.Reader.MoveToElement();
            if ((this.Reader.IsEmptyElement == true)) {
                // A self-closing RuleOptions element has attributes only, so Any is left unset.
                this.Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a1, ia1, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = this.ReaderCount;
            // Reads child nodes until the closing tag, with CheckReaderCount tracking progress as
            // in the outer loop.
            for (
            ; ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None)); 
            ) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // ReadXmlNode reads the whole child subtree as a single XmlElement, which is
                    // stored in Any.
                    o.Any = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Non-element content such as text is passed to UnknownNode with no expected
                    // element names.
                    this.UnknownNode(((object)(o)), "");
                }
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // Assigns AnyAttr again from the same buffer and count before the closing tag is
            // consumed.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(this.ShrinkArray(a1, ia1, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name and namespace to the reader's name table. The read methods compare
        /// against the returned instances by reference, so this must run before reading.
        /// </summary>
        protected override void InitIDs() {
            this.id5_ConfigOptions = this.Reader.NameTable.Add("ConfigOptions");
            this.id4_RuleOptions = this.Reader.NameTable.Add("RuleOptions");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
            this.id6_RuleType = this.Reader.NameTable.Add("RuleType");
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id1_GetRuleOptionsResponse = this.Reader.NameTable.Add("GetRuleOptionsResponse");
            this.id7_Name = this.Reader.NameTable.Add("Name");
            this.id8_Type = this.Reader.NameTable.Add("Type");
        }
        
        private string id5_ConfigOptions;
        
        private string id4_RuleOptions;
        
        private string id2_Item;
        
        private string id6_RuleType;
        
        private string id3_Item;
        
        private string id1_GetRuleOptionsResponse;
        
        private string id7_Name;
        
        private string id8_Type;
    }
    
    /// <summary>
    /// Shares its name with the serializer base in the GetRuleOptions namespace; the two live in
    /// separate namespaces. This one's factories give the GetRuleOptionsResponse reader and writer.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetRuleOptionsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetRuleOptionsResponse();
        }
    }
    
    /// <summary>
    /// Serializer fixed to the GetRuleOptionsResponse root element in the analytics WSDL namespace.
    /// </summary>
    public sealed class GetRuleOptionsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// True only when, after moving to content, the reader is on a GetRuleOptionsResponse start
        /// tag in the WSDL namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetRuleOptionsResponse", "http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// Casts to the response writer, so the writer must be the one CreateWriter produced, or
        /// the cast throws.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetRuleOptionsResponse)(writer)).Write4_GetRuleOptionsResponse(objectToSerialize);
        }
        
        /// <summary>
        /// Casts to the response reader made by CreateReader and returns its result, which may be
        /// null.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetRuleOptionsResponse)(reader)).Read4_GetRuleOptionsResponse();
        }
    }
    
    /// <summary>
    /// Publishes the response reader, writer and serializer to XmlSerializer under one mapping key.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// A new reader is returned on every access.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetRuleOptionsResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetRuleOptionsResponse();
            }
        }
        
        /// <summary>
        /// Built on first access, mapping the response key to the public read method's name.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Read4_GetRuleOptionsResponse";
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
                    _tmp["Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Write4_GetRuleOptionsResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Holds one GetRuleOptionsResponseSerializer, created when the table is first built.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse:http://www.onvif.org/ver20/analytics/wsdl::False:", new GetRuleOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact GetRuleOptionsResponse type returns true.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for GetRuleOptionsResponse and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetRuleOptionsResponse))) {
                return new GetRuleOptionsResponseSerializer();
            }
            return null;
        }
    }
}
