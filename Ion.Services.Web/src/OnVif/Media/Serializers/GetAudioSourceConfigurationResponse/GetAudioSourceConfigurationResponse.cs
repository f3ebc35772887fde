/*
 * Reads a GetAudioSourceConfigurationResponse from XML in the ONVIF media namespace. The response
 * element holds one Configuration element. Its token attribute and its Name, UseCount and
 * SourceToken children fill the configuration, while any other attributes and elements are kept in
 * AnyAttr and Any. Read75_Item checks the root, Read74_Item reads the response and
 * Read73_AudioSourceConfiguration reads the configuration, each leaving the reader just past its
 * element. Names are compared by reference against strings that InitIDs adds to the reader's
 * NameTable, so InitIDs must run first.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourceConfigurationResponse {
    
    
    public class XmlSerializationReaderGetAudioSourceConfigurationResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Entry point. The root must be a GetAudioSourceConfigurationResponse element in the media
        /// namespace, or an exception is thrown. If the content is not an element, UnknownNode
        /// handles it and null is returned.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(id1_Item) 
                            && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read74_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetAudioSourceConfigurationResponse");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Reads the response element. Only the first Configuration child is kept; a repeat, any
        /// other element and any text go to UnknownNode. A self-closing response returns an object
        /// whose Configuration is never assigned.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(id2_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse o = new Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse();
            bool[] paramsRead = new bool[1];
            // Attributes other than namespace declarations are reported through UnknownNode,
            // because the response keeps no attributes.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // These counters feed CheckReaderCount, which detects a loop pass that fails to
            // advance the reader.
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id4_Configuration)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.Configuration = Read73_AudioSourceConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configuration");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configuration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one AudioSourceConfiguration. Unlike the response reader, it keeps unknown
        /// content: unmatched attributes go to AnyAttr and unmatched child elements to Any. Each
        /// known field is taken at most once through its paramsRead slot: [0] Name, [1] UseCount,
        /// [2] token, [3] SourceToken.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioSourceConfiguration Read73_AudioSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(id5_AudioSourceConfiguration)) 
                            || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o = new Ion.Services.Web.OnVif.Common.AudioSourceConfiguration();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute()) {
                // The token attribute matches by name and by the namespace held in id3_Item. A
                // token attribute in any other namespace is kept in AnyAttr instead.
                if ((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(id7_token)) 
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item)))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Other attributes, except namespace declarations, are copied out with
                    // Document.ReadNode and appended, with EnsureArrayIndex enlarging the array as
                    // needed.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_3 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ca_3++] = attr;
                }
            }
            // Publishes what has been read so far. No child elements have been read yet, so Any is
            // null here; it is assigned again after the loop.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing configuration carries only attributes, such as token plus any extras,
            // and returns with Name, UseCount and SourceToken unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id8_Name)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id9_UseCount)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        // XmlConvert.ToInt32 parses the text as an xs:int. "3" gives 3, while text
                        // such as "three" or a value above 2147483647 throws and ends the whole
                        // read.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if ((!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(id10_SourceToken)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.SourceToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else {
                        // Anything not claimed above is stored whole in Any, including a second
                        // Name, UseCount or SourceToken once that slot is set, so the first value
                        // is not overwritten. For example, two Name elements keep the first in
                        // Name and the second in Any.
                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                        a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Only non-element nodes, such as text, reach UnknownNode here.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:SourceToken");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Final trim of both arrays to their counts; when no items were collected, each
            // property is left null.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Each field holds the reader's NameTable copy of a name or namespace, so the Read methods
        /// can compare by reference instead of by string content.
        /// </summary>
        string id2_Item;
        string id4_Configuration;
        string id9_UseCount;
        string id10_SourceToken;
        string id5_AudioSourceConfiguration;
        string id7_token;
        string id3_Item;
        string id8_Name;
        string id1_Item;
        string id6_Item;
        
        /// <summary>
        /// Adds each name to Reader.NameTable. Because the reader hands back the same instances for
        /// the names it reads, the reference comparisons in the Read methods match.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id4_Configuration = Reader.NameTable.Add(@"Configuration");
            id9_UseCount = Reader.NameTable.Add(@"UseCount");
            id10_SourceToken = Reader.NameTable.Add(@"SourceToken");
            id5_AudioSourceConfiguration = Reader.NameTable.Add(@"AudioSourceConfiguration");
            id7_token = Reader.NameTable.Add(@"token");
            id3_Item = Reader.NameTable.Add(@"");
            id8_Name = Reader.NameTable.Add(@"Name");
            id1_Item = Reader.NameTable.Add(@"GetAudioSourceConfigurationResponse");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
    
    /// <summary>
    /// Base that gives XmlSerializer this file's reader, and the matching writer, for the response
    /// type.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioSourceConfigurationResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioSourceConfigurationResponse();
        }
    }
    
    /// <summary>
    /// Serializer for the response type. CanDeserialize only checks for a response start element in
    /// the media namespace, and both directions go to the entry methods Write75_Item and
    /// Read75_Item.
    /// </summary>
    public sealed class GetAudioSourceConfigurationResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAudioSourceConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioSourceConfigurationResponse)writer).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// The cast holds because CreateReader in the base class supplies this reader type.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioSourceConfigurationResponse)reader).Read75_Item();
        }
    }
    
    /// <summary>
    /// Registry for XmlSerializer. The type key, combining the response type's full name and the
    /// media namespace, must be identical in ReadMethods, WriteMethods and TypedSerializers so one
    /// lookup finds the matching entries.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Returns a new reader per access, so callers never share reading state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioSourceConfigurationResponse();
            }
        }
        
        /// <summary>
        /// Filled on first use into a local table that is stored only while the field is still
        /// null, so the field never points at a half-filled table.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Filled the same way, mapping the type key to a new serializer instance.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioSourceConfigurationResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioSourceConfigurationResponse();
            }
        }
        
        /// <summary>
        /// Filled the same way, mapping the type key to the writer's entry method name.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Exact type match only; a subclass of the response is not accepted.
        /// </summary>
        public override bool CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns null for any type other than the response type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationResponse))) {
                return new GetAudioSourceConfigurationResponseSerializer();
            }
            return null;
        }
    }
}
