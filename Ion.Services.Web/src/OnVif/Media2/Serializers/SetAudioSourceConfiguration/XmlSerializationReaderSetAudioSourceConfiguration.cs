/*
 * Reads a SetAudioSourceConfiguration request from ONVIF Media2 XML and plugs that reader,
 * together with a matching writer, into the XmlSerializer machinery. Read84 checks the root
 * element and passes it to Read83, which reads the single Configuration child through Read82.
 * Read82 fills an AudioSourceConfiguration from its token attribute and its Name, UseCount and
 * SourceToken children, and collects everything else into AnyAttr and Any. Name matching compares
 * by reference against strings that InitIDs atomizes in the reader's own NameTable, so InitIDs
 * must run before any Read method. SetAudioSourceConfigurationSerializer routes Serialize and
 * Deserialize to the entry points, and XmlSerializerContract exposes them under a single type key.
 */
namespace Ion.Services.Web.OnVif.Media2.Serializers.SetAudioSourceConfiguration {
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections;
    using System.Xml.Schema;
    using System.Xml.Serialization.Advanced;
    using System;
    
    
    public class XmlSerializationReaderSetAudioSourceConfiguration : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// These names and namespaces are set by InitIDs and compared by reference with
        /// Reader.LocalName and Reader.NamespaceURI; until InitIDs runs they are null and match
        /// nothing.
        /// </summary>
        private string id2_Item;
        private string id6_Item;
        private string id8_Name;
        private string id4_Configuration;
        private string id10_SourceToken;
        private string id1_SetAudioSourceConfiguration;
        private string id7_token;
        private string id3_Item;
        private string id9_UseCount;
        private string id5_AudioSourceConfiguration;
        
        /// <summary>
        /// Returns null, after reporting through UnknownNode, when the content is not an element.
        /// It throws when the root is any element other than SetAudioSourceConfiguration in the
        /// Media2 namespace.
        /// </summary>
        public object Read84_SetAudioSourceConfiguration() {
            object o;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_SetAudioSourceConfiguration)) & ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))  {
                    // checkType is true, so an xsi:type on the root is validated inside Read83
                    // before the object is built.
                    o = this.Read83_SetAudioSourceConfiguration(false, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver20/media/wsdl:SetAudioSourceConfiguration");
                o = null;
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds the request from the current element; it is called only with isNullable false, so
        /// a nil marker is never honoured here.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration Read83_SetAudioSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            // An explicit xsi:type must name the type held in id3_Item within the Media2
            // namespace, or the read fails with CreateUnknownTypeException.
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id2_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration o = new global::Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration();
            // The single slot records whether Configuration has been read; a second Configuration
            // element goes to UnknownNode instead of overwriting the first.
            bool[] paramsRead = new bool[1];
            // No attributes are mapped on the wrapper; each one other than a namespace declaration
            // is reported through UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // MoveToElement returns the reader from the attribute walk. An empty element such as
            // <SetAudioSourceConfiguration/> yields a request with Configuration left unset.
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // The iteration count and reader count let CheckReaderCount detect a pass of the loop
            // that fails to move the reader forward.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id4_Configuration))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.Configuration = this.Read82_AudioSourceConfiguration(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Configuration");
                    }
                }
                else {
                    // Text or other non-element content inside the wrapper is reported rather than
                    // stored.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/media/wsdl:Configuration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so the caller is positioned after the wrapper element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an AudioSourceConfiguration, checking an explicit xsi:type against
        /// AudioSourceConfiguration in the ver10 schema namespace.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration Read82_AudioSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id5_AudioSourceConfiguration)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o = new global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration();
            // a_16/ca_16 gather unknown child elements and a_15/ca_15 gather extra attributes;
            // each count is the next free slot, and EnsureArrayIndex grows the buffer when it is
            // full.
            System.Xml.XmlElement[] a_16 = null;
            int ca_16 = 0;
            System.Xml.XmlAttribute[] a_15 = null;
            int ca_15 = 0;
            // Slots 0, 1, 2 and 3 mark Name, UseCount, token and SourceToken as already read.
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                // Only the first matching token attribute is taken. Every other attribute that is
                // not a namespace declaration becomes an XmlAttribute node in a_15, after
                // ParseWsdlArrayType has inspected it.
                if (((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(this.id7_token))) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute anyAttr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(anyAttr);
                    a_15 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_15, ca_15, typeof(System.Xml.XmlAttribute))));
                    a_15[ca_15++] = anyAttr;
                }
            }
            // Any and AnyAttr are assigned before the empty-element check, so a self-closing
            // element still keeps the attributes collected above; ShrinkArray trims each buffer to
            // its count.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_16, ca_16, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element has no children to read, so it is skipped and returned with
            // only its attributes filled.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_16, ca_16, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Name, UseCount and SourceToken are each taken once. UseCount goes through
                    // XmlConvert.ToInt32, so "3" gives 3, while non-numeric text throws
                    // FormatException and too large a number throws OverflowException.
                    if ((((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id8_Name))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[0] != true))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(this.id9_UseCount))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[1] != true))) {
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(this.id10_SourceToken))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item))) 
                                && (paramsRead[3] != true))) {
                        o.SourceToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else {
                        // Any other element, including a repeated Name, UseCount or SourceToken,
                        // is read whole as an XmlElement into Any instead of being rejected.
                        a_16 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_16, ca_16, typeof(System.Xml.XmlElement))));
                        a_16[ca_16++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element nodes are reported with the list of expected child names and are
                    // not stored.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:SourceToken");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // These assignments replace the earlier ones, so the final arrays also include the
            // child elements collected in the loop.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_16, ca_16, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are needed; the empty body only satisfies the abstract base member.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adding each string to the reader's NameTable returns the same instance the reader hands
        /// out for that name, which is what lets the (object) comparisons above match.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id8_Name = Reader.NameTable.Add(@"Name");
            id4_Configuration = Reader.NameTable.Add(@"Configuration");
            id10_SourceToken = Reader.NameTable.Add(@"SourceToken");
            id1_SetAudioSourceConfiguration = Reader.NameTable.Add(@"SetAudioSourceConfiguration");
            id7_token = Reader.NameTable.Add(@"token");
            id3_Item = Reader.NameTable.Add(@"");
            id9_UseCount = Reader.NameTable.Add(@"UseCount");
            id5_AudioSourceConfiguration = Reader.NameTable.Add(@"AudioSourceConfiguration");
        }
    }
    
    /// <summary>
    /// Supplies the reader and writer for this request type; each call creates a new instance, so
    /// no parsing state is shared between runs.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetAudioSourceConfiguration();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetAudioSourceConfiguration();
        }
    }
    
    public sealed class SetAudioSourceConfigurationSerializer : XmlSerializer1 {
        /// <summary>
        /// True only when the reader, after IsStartElement moves past whitespace and comments, sits
        /// on a SetAudioSourceConfiguration start tag in the Media2 namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"SetAudioSourceConfiguration", @"http://www.onvif.org/ver20/media/wsdl");
        }
        
        /// <summary>
        /// The cast relies on the writer having come from CreateWriter above.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetAudioSourceConfiguration)(writer)).Write84_SetAudioSourceConfiguration(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetAudioSourceConfiguration)(reader)).Read84_SetAudioSourceConfiguration();
        }
    }
    
    /// <summary>
    /// Maps the request type's key to its read and write method names and to a typed serializer,
    /// for lookup by the XmlSerializer infrastructure.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        private System.Collections.Hashtable readMethods = null;
        private System.Collections.Hashtable writeMethods = null;
        private System.Collections.Hashtable typedSerializers = null;
        
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderSetAudioSourceConfiguration();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterSetAudioSourceConfiguration();
            }
        }
        
        /// <summary>
        /// Built on first access and then cached; the key string joins the type name, the namespace
        /// and a flag, and maps to the entry-point method name.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Read84_SetAudioSourceConfiguration";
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
                    _tmp[@"Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration:http://www.onvif.org/ver20/media/wsdl::False:"] = @"Write84_SetAudioSourceConfiguration";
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
                    // Add is used here instead of the indexer; it runs only while the cached table
                    // is being built, so the key is added once.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration:http://www.onvif.org/ver20/media/wsdl::False:", new Ion.Services.Web.OnVif.Media2.Serializers.SetAudioSourceConfiguration.SetAudioSourceConfigurationSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact request type is accepted; subclasses and any other type return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call, and null for any type CanSerialize would reject.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media2.SetAudioSourceConfiguration))) {
                return new Ion.Services.Web.OnVif.Media2.Serializers.SetAudioSourceConfiguration.SetAudioSourceConfigurationSerializer();
            }
            return null;
        }
    }
}
