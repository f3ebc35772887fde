/*
 * Serializes and deserializes the GetAudioOutputConfigurationResponse XML document, whose single
 * Configuration child is an AudioOutputConfiguration in the ONVIF schema namespace. The writer
 * class passes the object down from Write75_Item through Write74_Item to
 * Write73_AudioOutputConfiguration. The reader class parses the document back along the matching
 * Read75_Item, Read74_Item, Read73 chain. It compares element and attribute names by reference
 * against strings that InitIDs interns in the reader's NameTable. XmlSerializer1 and
 * GetAudioOutputConfigurationResponseSerializer plug this reader and writer into the XmlSerializer
 * API, and XmlSerializerContract lists both under one type key.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputConfigurationResponse {
    using Ion.Services.Web.OnVif.Common;
    using System.Xml.Serialization;
    using Ion.Services.Web.OnVif.Media;
    using System;
    using System.Xml;
    using System.Collections;
    
    
    public class XmlSerializationWriterGetAudioOutputConfigurationResponse : XmlSerializationWriter {
        
        /// <summary>
        /// A null object produces an empty response element. Otherwise the object is marked as the
        /// top-level element and written with isNullable and needType both false.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetAudioOutputConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            this.Write74_Item(@"GetAudioOutputConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl", ((GetAudioOutputConfigurationResponse)(o)), false, false);
        }
        
        /// <summary>
        /// With isNullable false, a null object writes nothing. With needType false, a type that is
        /// not exactly GetAudioOutputConfigurationResponse throws. The only child written is
        /// Configuration.
        /// </summary>
        private void Write74_Item(string n, string ns, GetAudioOutputConfigurationResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((((o.GetType() == typeof(GetAudioOutputConfigurationResponse))
                        == false) 
                        && (needType == false))) {
                    throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            }
            this.Write73_AudioOutputConfiguration(@"Configuration", @"http://www.onvif.org/ver10/media/wsdl", o.Configuration, false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// The token attribute and the extra attributes are written while the start tag is open.
        /// Then come Name, UseCount, OutputToken, SendPrimacy and OutputLevel in that fixed order,
        /// and finally the extra elements. The reader below accepts these known children in any
        /// order.
        /// </summary>
        private void Write73_AudioOutputConfiguration(string n, string ns, AudioOutputConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((((o.GetType() == typeof(AudioOutputConfiguration))
                        == false) 
                        && (needType == false))) {
                    throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if ((needType == true)) {
                WriteXsiType(@"AudioOutputConfiguration", @"http://www.onvif.org/ver10/schema");
            }
            // The token is written as an attribute with no namespace, before any child element
            // opens.
            WriteAttribute(@"token", @"", ((string)(o.token)));
            System.Xml.XmlAttribute[] a_3 = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_3 != null)) {
                int ia_3 = 0;
                for (ia_3 = 0; (ia_3 < a_3.Length); ia_3 = (ia_3 + 1)) {
                    System.Xml.XmlAttribute ca_3 = ((System.Xml.XmlAttribute)(a_3[ia_3]));
                    WriteXmlAttribute(((System.Xml.XmlNode)(ca_3)), o);
                    ca_3 = null;
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((string)(o.Name)));
            // Integers go through XmlConvert and are culture-invariant; for example, UseCount 2 is
            // written as "2". The raw writer skips escaping.
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.UseCount))));
            WriteElementString(@"OutputToken", @"http://www.onvif.org/ver10/schema", ((string)(o.OutputToken)));
            WriteElementString(@"SendPrimacy", @"http://www.onvif.org/ver10/schema", ((string)(o.SendPrimacy)));
            WriteElementStringRaw(@"OutputLevel", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((int)(o.OutputLevel))));
            // Extra elements in Any are copied verbatim after the five known children.
            System.Xml.XmlElement[] a_8 = ((System.Xml.XmlElement[])(o.Any));
            if ((a_8 != null)) {
                int ia_8 = 0;
                for (ia_8 = 0; (ia_8 < a_8.Length); ia_8 = (ia_8 + 1)) {
                    if (((((System.Xml.XmlElement)(a_8[ia_8])) != null) 
                                || (a_8[ia_8] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a_8[ia_8])), "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_8[ia_8]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Rebuilds a GetAudioOutputConfigurationResponse from XML. It matches names by reference
    /// against the interned id fields, so it needs the same NameTable as Reader.
    /// </summary>
    public class XmlSerializationReaderGetAudioOutputConfigurationResponse : XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the NameTable instance of one name or namespace string, assigned in
        /// InitIDs. The reference comparisons in the Read methods match only these exact instances.
        /// </summary>
        private string id2_Item;
        
        private string id4_Configuration;
        
        private string id9_UseCount;
        
        private string id5_AudioOutputConfiguration;
        
        private string id7_token;
        
        private string id11_SendPrimacy;
        
        private string id1_Item;
        
        private string id3_Item;
        
        private string id8_Name;
        
        private string id12_OutputLevel;
        
        private string id10_OutputToken;
        
        private string id6_Item;
        
        /// <summary>
        /// An element with the expected name and namespace is parsed. Any other element throws. A
        /// root node that is not an element goes to UnknownNode, and the method then returns null.
        /// </summary>
        public object Read75_Item() {
            object o_3 = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_Item))
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o_3 = this.Read74_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetAudioOutputConfigurationResponse");
            }
            return ((object)(o_3));
        }
        
        /// <summary>
        /// With checkType true, a mismatching xsi:type throws. With isNullable true, a nil element
        /// returns null. All attributes except namespace declarations go to UnknownNode. An empty
        /// element returns a response whose Configuration is left unset.
        /// </summary>
        private GetAudioOutputConfigurationResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType_4 = checkType ? GetXsiType() : null;
            bool isNull_4 = false;
            if (isNullable) {
                isNull_4 = ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType_4 != null))) {
                if (((object)(xsiType_4.Name) != (object)(this.id3_Item))
                            || ((object)(xsiType_4.Namespace) != (object)(this.id2_Item))) {
                        throw CreateUnknownTypeException(xsiType_4);
                }
            }
            if ((isNull_4 == true)) {
                return null;
            }
            GetAudioOutputConfigurationResponse o_4 = new GetAudioOutputConfigurationResponse();
            // The one flag records whether Configuration has been read. A second Configuration
            // element fails the flag test and goes to UnknownNode instead of overwriting the
            // first.
            bool[] paramsRead_4 = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(o_4);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o_4;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters let CheckReaderCount notice a loop pass that did not advance the
            // reader, so unconsumable content cannot loop forever.
            int whileIterations_4 = 0;
            int readerCount_4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((paramsRead_4[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id4_Configuration))
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o_4.Configuration = this.Read73_AudioOutputConfiguration(false, false);
                        paramsRead_4[0] = true;
                    }
                    else {
                        // Any element other than a first Configuration in the media namespace is
                        // reported with the expected name.
                        UnknownNode(o_4, @"http://www.onvif.org/ver10/media/wsdl:Configuration");
                    }
                }
                else {
                    UnknownNode(o_4, @"http://www.onvif.org/ver10/media/wsdl:Configuration");
                }
                // MoveToContent skips whitespace and comments so that the loop test sees the next
                // element or the closing tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_4, ref readerCount_4);
            }
            ReadEndElement();
            return o_4;
        }
        
        /// <summary>
        /// Same null and xsi:type handling as Read74_Item. Known members fill the fields of the
        /// AudioOutputConfiguration. Extra attributes are collected into AnyAttr, and any element
        /// that is not a first occurrence of a known member is collected into Any.
        /// </summary>
        private AudioOutputConfiguration Read73_AudioOutputConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType_8 = checkType ? GetXsiType() : null;
            bool isNull_8 = false;
            if (isNullable) {
                isNull_8 = ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType_8 != null))) {
                if (((object)(xsiType_8.Name) != (object)(this.id5_AudioOutputConfiguration))
                            || ((object)(xsiType_8.Namespace) != (object)(this.id6_Item))) {
                        throw CreateUnknownTypeException(xsiType_8);
                }
            }
            if ((isNull_8 == true)) {
                return null;
            }
            AudioOutputConfiguration o_8 = new AudioOutputConfiguration();
            // a_8_0 with count ca_8 collects Any elements, and a_8_1 with count ca_8_1 collects
            // AnyAttr attributes. Each array grows as needed and is trimmed to its count when
            // assigned.
            System.Xml.XmlElement[] a_8_0 = null;
            int ca_8 = 0;
            System.Xml.XmlAttribute[] a_8_1 = null;
            int ca_8_1 = 0;
            // Flag slots used: 0 Name, 1 UseCount, 2 token, 3 OutputToken, 4 SendPrimacy, 5
            // OutputLevel. Each member is taken only once.
            bool[] paramsRead_8 = new bool[8];
            // The first matching token attribute sets token. Every other attribute except
            // namespace declarations is read as an XmlAttribute node into AnyAttr, and this
            // includes a repeated token.
            while (Reader.MoveToNextAttribute()) {
                if (((paramsRead_8[2] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id7_token))
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o_8.token = Reader.Value;
                    paramsRead_8[2] = true;
                }
                else {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        System.Xml.XmlAttribute attr_8 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        ParseWsdlArrayType(attr_8);
                        // EnsureArrayIndex enlarges the array when the count reaches its length.
                        // ShrinkArray later cuts it to the count, so three extra attributes give
                        // an AnyAttr of length 3.
                        a_8_1 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_8_1, ca_8_1, typeof(System.Xml.XmlAttribute))));
                        a_8_1[ca_8_1++] = attr_8;
                    }
                }
            }
            // Any and AnyAttr are assigned before the empty-element check, so an element with no
            // content still returns with its extra attributes attached.
            o_8.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_8_0, ca_8, typeof(System.Xml.XmlElement), true)));
            o_8.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_1, ca_8_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o_8.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_1, ca_8_1, typeof(System.Xml.XmlAttribute), true)));
                o_8.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_8_0, ca_8, typeof(System.Xml.XmlElement), true)));
                return o_8;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations_8 = 0;
            int readerCount_8 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each known child must carry the schema namespace and an unset flag to match.
                    // Any other element, including a repeat of a known one, is read whole by
                    // ReadXmlNode into Any.
                    if (((paramsRead_8[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id8_Name))
                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                        o_8.Name = Reader.ReadElementString();
                        paramsRead_8[0] = true;
                    }
                    else {
                        if (((paramsRead_8[1] == false) 
                                    && ((object)(Reader.LocalName) == (object)(this.id9_UseCount))
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                            // XmlConvert.ToInt32 parses culture-invariant text, so "4" gives 4 and
                            // non-integer text throws.
                            o_8.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead_8[1] = true;
                        }
                        else {
                            if (((paramsRead_8[3] == false) 
                                        && ((object)(Reader.LocalName) == (object)(this.id10_OutputToken))
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                o_8.OutputToken = Reader.ReadElementString();
                                paramsRead_8[3] = true;
                            }
                            else {
                                if (((paramsRead_8[4] == false) 
                                            && ((object)(Reader.LocalName) == (object)(this.id11_SendPrimacy))
                                            && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                    // Only SendPrimacy passes its text through CollapseWhitespace;
                                    // Name and OutputToken keep their text as read.
                                    o_8.SendPrimacy = CollapseWhitespace(Reader.ReadElementString());
                                    paramsRead_8[4] = true;
                                }
                                else {
                                    if (((paramsRead_8[5] == false) 
                                                && ((object)(Reader.LocalName) == (object)(this.id12_OutputLevel))
                                                && ((object)(Reader.NamespaceURI) == (object)(this.id6_Item)))) {
                                        o_8.OutputLevel = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                                        paramsRead_8[5] = true;
                                    }
                                    else {
                                        a_8_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_8_0, ca_8, typeof(System.Xml.XmlElement))));
                                        a_8_0[ca_8++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Text or other content that is not an element goes to UnknownNode, together
                    // with the list of expected child names.
                    UnknownNode(o_8, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:OutputToken, http://www.onvif.org/ver10/schema:SendPrimacy, http://www.onvif.org/ver10/schema:OutputLevel");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations_8, ref readerCount_8);
            }
            // The collected extra attributes and elements are trimmed to their counts now that all
            // children have been read.
            o_8.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_1, ca_8_1, typeof(System.Xml.XmlAttribute), true)));
            o_8.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_8_0, ca_8, typeof(System.Xml.XmlElement), true)));
            // ReadEndElement consumes the closing tag, which leaves the reader on the node after
            // this element for the caller's loop.
            ReadEndElement();
            return o_8;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Interns every name and namespace that the reader compares. Both namespaces and all
        /// element and attribute names used above are added here.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id4_Configuration = Reader.NameTable.Add(@"Configuration");
            id9_UseCount = Reader.NameTable.Add(@"UseCount");
            id5_AudioOutputConfiguration = Reader.NameTable.Add(@"AudioOutputConfiguration");
            id7_token = Reader.NameTable.Add(@"token");
            id11_SendPrimacy = Reader.NameTable.Add(@"SendPrimacy");
            id1_Item = Reader.NameTable.Add(@"GetAudioOutputConfigurationResponse");
            id3_Item = Reader.NameTable.Add(@"");
            id8_Name = Reader.NameTable.Add(@"Name");
            id12_OutputLevel = Reader.NameTable.Add(@"OutputLevel");
            id10_OutputToken = Reader.NameTable.Add(@"OutputToken");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
    
    /// <summary>
    /// Supplies this file's reader and writer classes to the base XmlSerializer, which calls
    /// Serialize and Deserialize with them.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioOutputConfigurationResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioOutputConfigurationResponse();
        }
    }
    
    /// <summary>
    /// Binds the base serializer calls to the entry methods Write75_Item and Read75_Item.
    /// </summary>
    public sealed class GetAudioOutputConfigurationResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Returns true only when the reader is at a start tag with the response name in the
            // media namespace.
            return xmlReader.IsStartElement(@"GetAudioOutputConfigurationResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioOutputConfigurationResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// The cast succeeds only for the reader type created by CreateReader.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioOutputConfigurationResponse)(reader)).Read75_Item();
        }
    }
    
    /// <summary>
    /// Exposes this serializer to XmlSerializer lookup: fresh readers and writers, plus three
    /// tables keyed by one type key string.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access returns a new reader, so callers never share reader state.
        /// </summary>
        public override XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioOutputConfigurationResponse();
            }
        }
        
        public override XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioOutputConfigurationResponse();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods {
            get {
                // The table is built on first access and then cached. The second null check keeps
                // a table that is already stored rather than replacing it.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The same key string is used in ReadMethods, WriteMethods and
                    // TypedSerializers, so one lookup key finds the method names and the
                    // serializer.
                    _tmp["Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read75_Item";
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
                    _tmp["Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write75_Item";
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
                    // Add would throw on a duplicate key, but the table is new and gets a single
                    // entry.
                    _tmp.Add("Ion.Services.Web.OnVif.Media.GetAudioOutputConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioOutputConfigurationResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact type matches; a derived type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(GetAudioOutputConfigurationResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// A new serializer is returned on each call, and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(GetAudioOutputConfigurationResponse))) {
                return new GetAudioOutputConfigurationResponseSerializer();
            }
            return null;
        }
    }
}
