/*
 * Reads and writes GetAudioDecoderConfigurationResponse XML and exposes that capability through
 * the XmlSerializer plumbing. The writer emits the response element with one Configuration child
 * holding a token attribute, extra attributes, Name, UseCount and extra elements, in that order.
 * The reader walks the same structure back. It matches names by reference against strings stored
 * in the reader's NameTable by InitIDs, so InitIDs must run before any read method. It keeps
 * unrecognised attributes and elements in the AnyAttr and Any arrays. XmlSerializer1 pairs this
 * reader and writer, the typed serializer routes Serialize and Deserialize to the top-level
 * methods, and the contract class publishes them by type key.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioDecoderConfigurationResponse {

    public class XmlSerializationWriterGetAudioDecoderConfigurationResponse : System.Xml.Serialization.XmlSerializationWriter {
        /// <summary>
        /// A null root writes an empty response element; otherwise the object is written strictly
        /// as the declared type.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag("GetAudioDecoderConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            Write74_Item("GetAudioDecoderConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse)(o)), false, false);
        }
        
        private void Write74_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType(null, "http://www.onvif.org/ver10/media/wsdl");
            }
            // A null Configuration is skipped because isNullable is false, which leaves an empty
            // response element.
            Write73_AudioDecoderConfiguration("Configuration", "http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration)(o.Configuration)), false, false);
            WriteEndElement(o);
        }
        
        private void Write73_AudioDecoderConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) {
                WriteXsiType("AudioDecoderConfiguration", "http://www.onvif.org/ver10/schema");
            }
            // The token attribute is written with no namespace. The base writer writes nothing for
            // a null value.
            WriteAttribute("token", "", ((string)(o.token)));
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a != null)) {
                for (int ia = 0; (ia < a.Length); ia = (ia + 1)) {
                    System.Xml.XmlAttribute attr = a[ia];
                    WriteXmlAttribute(attr, o);
                }
            }
            // A null Name writes no Name element.
            WriteElementString("Name", "http://www.onvif.org/ver10/schema", o.Name);
            // UseCount is a value type, so it is always written, even when it is 0.
            WriteElementStringRaw("UseCount", "http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(o.UseCount));
            System.Xml.XmlElement[] a1 = ((System.Xml.XmlElement[])(o.Any));
            if ((a1 != null)) {
                for (int ia1 = 0; (ia1 < a1.Length); ia1 = (ia1 + 1)) {
                    if (((a1[ia1] != null) 
                                || (a1[ia1] == null))) {
                        WriteElementLiteral(a1[ia1], "", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a1[ia1]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }

    /// <summary>
    /// Parses the response XML into objects. Each id field holds a name string stored in the
    /// reader's NameTable, which lets the read methods compare names with cheap reference equality
    /// instead of string comparison.
    /// </summary>
    public class XmlSerializationReaderGetAudioDecoderConfigurationResponse : System.Xml.Serialization.XmlSerializationReader {
        private string id2_Item;
        
        private string id4_Configuration;
        
        private string id9_UseCount;
        
        private string id1_Item;
        
        private string id7_token;
        
        private string id3_Item;
        
        private string id8_Name;
        
        private string id6_Item;
        
        private string id5_AudioDecoderConfiguration;
        
        /// <summary>
        /// Top-level read. If the first content node is an element with a different name or
        /// namespace, this throws. If it is not an element at all, it is passed to UnknownNode and
        /// null is returned.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The reference comparison works only because the reader returns names from the
                // same NameTable that InitIDs filled.
                if (((((object)(Reader.LocalName) == (object)(id1_Item)) 
                            && ((object)(Reader.NamespaceURI) == (object)(id2_Item))) 
                            && (Reader.NodeType == System.Xml.XmlNodeType.Element))) {
                    o = Read74_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, "http://www.onvif.org/ver10/media/wsdl:GetAudioDecoderConfigurationRespons" +
                        "e");
            }
            return o;
        }
        
        /// <summary>
        /// The xsi:type check runs only when checkType is true. The only caller passes false, so
        /// here the element name alone decides the type.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse Read74_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(id3_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(id2_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse o = new Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse();
            // paramsRead records whether Configuration was already read. A second Configuration
            // element goes to UnknownNode instead of replacing the first.
            bool[] paramsRead = new bool[1];
            // Every attribute on the response element other than an xmlns declaration is reported
            // to UnknownNode and then ignored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // For an empty response element, the reader is moved past it and an object with a null
            // Configuration is returned.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount compares the reader position on each pass, which stops a loop that
            // no longer advances the reader.
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id4_Configuration))) 
                                && ((object)(Reader.NamespaceURI) == (object)(id2_Item))) 
                                && (Reader.NodeType == System.Xml.XmlNodeType.Element))) {
                        o.Configuration = Read73_AudioDecoderConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configuration");
                    }
                }
                else {
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/media/wsdl:Configuration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Fills an AudioDecoderConfiguration from its element. It collects unknown attributes into
        /// AnyAttr and unknown child elements into Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration Read73_AudioDecoderConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType ? GetXsiType() : null));
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if ((checkType && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(id5_AudioDecoderConfiguration)) 
                            || ((object)(xsiType.Namespace) != (object)(id6_Item)))) {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration o = new Ion.Services.Web.OnVif.Common.AudioDecoderConfiguration();
            // a_0 and a_8 are growable buffers whose used lengths are ca_0 and ca_8.
            // EnsureArrayIndex enlarges a buffer before each write, and ShrinkArray trims it to
            // the count.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_8 = null;
            int ca_8 = 0;
            // Only slots 0 (Name), 1 (UseCount) and 2 (token) of this array are used.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                // The token attribute must be in no namespace. A token attribute in any other
                // namespace is stored in AnyAttr instead.
                if ((!paramsRead[2] 
                            && (((object)(Reader.LocalName) == (object)(id7_token)) 
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item))))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other non-xmlns attribute is read as a node and appended to the AnyAttr
                    // buffer.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_8 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_8, ca_8, typeof(System.Xml.XmlAttribute))));
                    a_8[ca_8++] = attr;
                }
            }
            // These assignments set Any and AnyAttr from the buffers as they stand after the
            // attributes. The empty-element path and the end of the method assign them again.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // An empty element has no children, so Name stays null, UseCount keeps its default,
            // and only the attributes are kept.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true)));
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
                    if ((((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id8_Name))) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (Reader.NodeType == System.Xml.XmlNodeType.Element))) {
                        // Only the first Name is taken. A second Name element fails the paramsRead
                        // test and is stored in Any, so it is kept rather than dropped.
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if ((((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id9_UseCount))) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item))) 
                                && (Reader.NodeType == System.Xml.XmlNodeType.Element))) {
                        // Non-integer or out-of-range text, such as "3000000000", makes ToInt32
                        // throw, and the read stops with that exception.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                        // Every unmatched element, including a repeated Name or UseCount, is read
                        // as a node and appended to the Any buffer.
                        a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Text or other non-element content between the children is passed to
                    // UnknownNode.
                    UnknownNode(((object)(o)), "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Because ShrinkArray is called with true, AnyAttr or Any stays null when nothing was
            // collected, rather than becoming an empty array.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Stores every name the reader compares against in the reader's NameTable and keeps the
        /// returned instances. This must happen before reading, or the reference comparisons above
        /// never match.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            id4_Configuration = Reader.NameTable.Add("Configuration");
            id9_UseCount = Reader.NameTable.Add("UseCount");
            id1_Item = Reader.NameTable.Add("GetAudioDecoderConfigurationResponse");
            id7_token = Reader.NameTable.Add("token");
            id3_Item = Reader.NameTable.Add("");
            id8_Name = Reader.NameTable.Add("Name");
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
            id5_AudioDecoderConfiguration = Reader.NameTable.Add("AudioDecoderConfiguration");
        }
    }

    /// <summary>
    /// Base serializer that supplies this response's reader and writer pair to the XmlSerializer
    /// machinery.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioDecoderConfigurationResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioDecoderConfigurationResponse();
        }
    }

    public sealed class GetAudioDecoderConfigurationResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Reports true only when the reader is positioned on a
        /// GetAudioDecoderConfigurationResponse start element in the media WSDL namespace.
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetAudioDecoderConfigurationResponse", "http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The writer must be the matching writer type, or the cast throws InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioDecoderConfigurationResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// Returns null when the document does not start with an element, following Read75_Item.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioDecoderConfigurationResponse)(reader)).Read75_Item();
        }
    }
    
    /// <summary>
    /// Lists the single type this namespace can handle. Reader and Writer return a new instance on
    /// each access, so callers do not share parsing state.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioDecoderConfigurationResponse();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioDecoderConfigurationResponse();
            }
        }
        
        /// <summary>
        /// The table is built on first use. Its key combines the type name and the media WSDL
        /// namespace, and its value is the name of the top-level read method. The second null check
        /// keeps an already stored table if one was assigned in the meantime.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Read75_Item";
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
                    _tmp["Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = "Write75_Item";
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
                    // Add throws on a duplicate key, but the table holds only this one entry.
                    _tmp.Add("Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioDecoderConfigurationResponseSerializer());
                    if ((typedSerializers == null)) {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        
        /// <summary>
        /// Only the exact response type is accepted; subclasses return false.
        /// </summary>
        public override bool CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the response type and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioDecoderConfigurationResponse))) {
                return new GetAudioDecoderConfigurationResponseSerializer();
            }
            return null;
        }
    }
}
