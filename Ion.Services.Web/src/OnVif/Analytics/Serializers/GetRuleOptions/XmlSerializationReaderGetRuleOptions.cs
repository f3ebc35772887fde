/*
 * Reads and writes the GetRuleOptions request message in the analytics WSDL namespace. The reader
 * checks the root element's name and namespace, then fills a GetRuleOptions object from its
 * RuleType and ConfigurationToken child elements, which may come in either order and are each
 * taken once. XmlSerializer1 pairs this reader with the matching writer, GetRuleOptionsSerializer
 * ties both to the GetRuleOptions root element, and XmlSerializerContract offers the same pair
 * through lookup tables under one mapping key. Names are compared by reference to the strings
 * InitIDs adds to the reader's name table, so InitIDs must run before any Read call.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetRuleOptions {
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderGetRuleOptions : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Entry point. It moves past whitespace and comments to the first content node. A matching
        /// root is read, a root element with a different name throws, and anything else is reported
        /// and gives null.
        /// </summary>
        public object Read3_GetRuleOptions() {
            object o = null;
            this.Reader.MoveToContent();
            if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference equality is enough here because the XmlReader's name table gives one
                // shared string instance for each name, and InitIDs added these same names to that
                // table.
                if (((object.ReferenceEquals(this.Reader.LocalName, this.id1_GetRuleOptions) 
                            && object.ReferenceEquals(this.Reader.NamespaceURI, this.id2_Item)) 
                            == true)) {
                    o = this.Read2_GetRuleOptions(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Reached when the first content node is not an element, for example at end of
                // input. The node goes to UnknownNode, and the method returns null.
                this.UnknownNode(null, "http://www.onvif.org/ver20/analytics/wsdl:GetRuleOptions");
            }
            return o;
        }
        
        /// <summary>
        /// Builds a GetRuleOptions from the element the reader is on. Called with isNullable false,
        /// so no xsi:nil check runs, and with checkType true, so any xsi:type attribute is
        /// validated.
        /// </summary>
        private Ion.Services.Web.OnVif.Analytics.GetRuleOptions Read2_GetRuleOptions(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            // If an xsi:type attribute is present, its name and namespace must be the id3_Item and
            // id2_Item atoms; any other type name throws.
            if (((checkType == true) 
                        && (xsiType != null))) {
                if (((object.ReferenceEquals(xsiType.Name, this.id3_Item) 
                                && object.ReferenceEquals(xsiType.Namespace, this.id2_Item)) 
                                == false)) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Analytics.GetRuleOptions o = new Ion.Services.Web.OnVif.Analytics.GetRuleOptions();
            // Slot 0 marks RuleType as read and slot 1 marks ConfigurationToken. A second element
            // with either name skips its branch and goes to UnknownNode, so the first value is
            // kept.
            bool[] paramsRead = new bool[2];
            // No attributes map to fields. Every attribute other than an xmlns declaration is
            // passed to UnknownNode.
            while (this.Reader.MoveToNextAttribute()) {
                if ((this.IsXmlnsAttribute(this.Reader.Name) == false)) {
                    this.UnknownNode(((object)(o)));
                }
            }
            // The attribute loop left the reader on an attribute. The reader must go back to the
            // element before IsEmptyElement and ReadStartElement can work.
            this.Reader.MoveToElement();
            // A self-closing <GetRuleOptions/> gives an object with RuleType and
            // ConfigurationToken left at their defaults.
            if ((this.Reader.IsEmptyElement == true)) {
                this.Reader.Skip();
                return o;
            }
            this.Reader.ReadStartElement();
            this.Reader.MoveToContent();
            int whileIterations2 = 0;
            // The reader count saved here lets CheckReaderCount compare each pass of the loop
            // against the reader's progress.
            int readerCount2 = this.ReaderCount;
            // Loops over child nodes until the closing tag or the end of input is reached.
            for (
            ; ((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (this.Reader.NodeType != System.Xml.XmlNodeType.None)); 
            ) {
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead[0] == false) 
                                && (object.ReferenceEquals(this.Reader.LocalName, this.id4_RuleType) 
                                    && object.ReferenceEquals(this.Reader.NamespaceURI, this.id2_Item)))) {
                        // The element text is read as a qualified name, with its prefix resolved
                        // against the namespaces in scope on that element.
                        o.RuleType = this.ReadElementQualifiedName();
                        paramsRead[0] = true;
                    }
                    else {
                        if (((paramsRead[1] == false) 
                                    && (object.ReferenceEquals(this.Reader.LocalName, this.id5_ConfigurationToken) 
                                        && object.ReferenceEquals(this.Reader.NamespaceURI, this.id2_Item)))) {
                            // ReadElementString reads the element's text and moves past its end
                            // tag.
                            o.ConfigurationToken = this.Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else {
                            this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:RuleType, http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken");
                        }
                    }
                }
                else {
                    // Non-element content between children, such as text, is reported to
                    // UnknownNode together with the two element names expected here.
                    this.UnknownNode(((object)(o)), "http://www.onvif.org/ver20/analytics/wsdl:RuleType, http://www.onvif.org/ver20/analytics/wsdl:ConfigurationToken");
                }
                // Skips whitespace and comments so the loop condition sees the next meaningful
                // node.
                this.Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Consumes the closing GetRuleOptions tag, leaving the reader just after the element.
            this.ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name to the reader's name table and keeps the returned instance. The reference
        /// comparisons in the read methods depend on these instances.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = this.Reader.NameTable.Add("");
            this.id1_GetRuleOptions = this.Reader.NameTable.Add("GetRuleOptions");
            this.id4_RuleType = this.Reader.NameTable.Add("RuleType");
            this.id5_ConfigurationToken = this.Reader.NameTable.Add("ConfigurationToken");
            this.id2_Item = this.Reader.NameTable.Add("http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        private string id3_Item;
        
        private string id1_GetRuleOptions;
        
        private string id4_RuleType;
        
        private string id5_ConfigurationToken;
        
        private string id2_Item;
    }
    
    /// <summary>
    /// Base serializer whose reader and writer factories give the GetRuleOptions pair. Serialize
    /// and Deserialize in the subclass cast to these exact types.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetRuleOptions();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetRuleOptions();
        }
    }
    
    /// <summary>
    /// Serializer fixed to the GetRuleOptions root element in the analytics WSDL namespace.
    /// </summary>
    public sealed class GetRuleOptionsSerializer : XmlSerializer1 {
        
        /// <summary>
        /// IsStartElement first moves to content, then checks for a start tag with this exact local
        /// name and namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetRuleOptions", "http://www.onvif.org/ver20/analytics/wsdl");
        }
        
        /// <summary>
        /// The writer is cast to XmlSerializationWriterGetRuleOptions, so it must be the one
        /// CreateWriter made, or the cast throws.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetRuleOptions)(writer)).Write3_GetRuleOptions(objectToSerialize);
        }
        
        /// <summary>
        /// Deserialize likewise requires the reader that CreateReader made.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetRuleOptions)(reader)).Read3_GetRuleOptions();
        }
    }
    
    /// <summary>
    /// Exposes the GetRuleOptions reader, writer and serializer to XmlSerializer through tables
    /// keyed by a single mapping string.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// The three tables start null and are each filled on first access to their property.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Each access returns a new reader; no reader is shared between calls.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetRuleOptions();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetRuleOptions();
            }
        }
        
        /// <summary>
        /// Maps the GetRuleOptions mapping key to the name of the public read method. The table is
        /// built on first access and the same table is returned afterwards.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.GetRuleOptions:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Read3_GetRuleOptions";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Maps the same key to the name of the writer's public method.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Analytics.GetRuleOptions:http://www.onvif.org/ver20/analytics/wsdl::False:"] = "Write3_GetRuleOptions";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Maps the same key to a GetRuleOptionsSerializer instance, which is created once along
        /// with the table.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add("Ion.Services.Web.OnVif.Analytics.GetRuleOptions:http://www.onvif.org/ver20/analytics/wsdl::False:", new GetRuleOptionsSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact GetRuleOptions type matches; subclasses and other types return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetRuleOptions))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for GetRuleOptions and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Analytics.GetRuleOptions))) {
                return new GetRuleOptionsSerializer();
            }
            return null;
        }
    }
}
