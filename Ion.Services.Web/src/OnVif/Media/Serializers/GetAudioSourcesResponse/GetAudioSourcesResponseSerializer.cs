/*
 * Converts GetAudioSourcesResponse objects to and from XML, where the root holds zero or more
 * AudioSources elements. Each AudioSource has a token attribute and a Channels child.
 * GetAudioSourcesResponseSerializer is the XmlSerializer entry point. Its base creates a new
 * reader or writer for each operation, and the overrides cast these to their concrete types.
 * XmlSerializerContract offers the same pieces through lookup tables keyed by a type-and-namespace
 * string. The reader matches names by reference against strings that InitIDs places in the
 * reader's name table, and it keeps unrecognized attributes and elements on each AudioSource.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Media;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourcesResponse {
    
    
    public sealed class GetAudioSourcesResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Accepts only a GetAudioSourcesResponse start element in the media WSDL namespace. A root
        /// with the same name in another namespace returns false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetAudioSourcesResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The cast relies on CreateWriter returning this writer type.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioSourcesResponse)(writer)).Write83_GetAudioSourcesResponse(objectToSerialize);
        }
        
        /// <summary>
        /// The cast relies on CreateReader returning this reader type, which then drives
        /// Read83_GetAudioSourcesResponse.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioSourcesResponse)(reader)).Read83_GetAudioSourcesResponse();
        }
    }

    /// <summary>
    /// Shares its name with the base in the other serializer namespace but lives in this namespace,
    /// so each serializer builds only its own reader and writer.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioSourcesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioSourcesResponse();
        }
    }
}

namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourcesResponse {
    
    
    /// <summary>
    /// Maps the single type GetAudioSourcesResponse to its read method name, its write method name
    /// and a serializer instance. Any other type is not handled.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioSourcesResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioSourcesResponse();
            }
        }
        
        /// <summary>
        /// Fills a local table first and stores it only if the field is still empty. The field is
        /// therefore either null or complete.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read83_GetAudioSourcesResponse";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write83_GetAudioSourcesResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Uses Add, which throws on a duplicate key. The table holds one entry, so building it
        /// succeeds.
        /// </summary>
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioSourcesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer on each call for the handled type, and null for every other
        /// type.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse))) {
                return new GetAudioSourcesResponseSerializer();
            }
            return null;
        }
    }
    
    /// <summary>
    /// Each string field holds an atomized name from InitIDs. The read methods compare the reader's
    /// LocalName and NamespaceURI with these fields by reference, which works because the reader
    /// returns strings from the same name table.
    /// </summary>
    public class XmlSerializationReaderGetAudioSourcesResponse : System.Xml.Serialization.XmlSerializationReader {
        string id2_Item;
        string id5_AudioSource;
        string id1_GetAudioSourcesResponse;
        string id4_AudioSources;
        string id7_token;
        string id3_Item;
        string id8_Channels;
        string id6_Item;
        
        /// <summary>
        /// Skips to the first content node. A GetAudioSourcesResponse root in the media WSDL
        /// namespace is read. Another element throws. If there is no element, it goes to
        /// UnknownNode and the method returns null.
        /// </summary>
        public object Read83_GetAudioSourcesResponse() {
            System.Object o = null;
            Reader.MoveToContent();
            if ((((System.Xml.XmlNodeType)(Reader.NodeType) == System.Xml.XmlNodeType.Element))) {
                if ((((object)(Reader.LocalName) == (object)this.id1_GetAudioSourcesResponse) 
                            && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))) {
                    o = this.Read82_GetAudioSourcesResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetAudioSourcesResponse");
            }
            return ((object)(o));
        }
        
        private Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse Read82_GetAudioSourcesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            // With checkType set, an xsi:type is accepted only if it names the empty local name in
            // the media WSDL namespace. Any other type name throws. The entry point passes false,
            // so this check is skipped there.
            if (((object)(xsiType) == null) || ((((object)(xsiType.Name) == (object)this.id3_Item) 
                            && ((object)(xsiType.Namespace) == (object)this.id2_Item)))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse o;
            o = new Ion.Services.Web.OnVif.Media.GetAudioSourcesResponse();
            global::Ion.Services.Web.OnVif.Common.AudioSource[] a_0 = null;
            int ca_0 = 0;
            System.Boolean[] paramsRead = new System.Boolean[1];
            // The response element has no attributes of its own. Everything except namespace
            // declarations is reported through UnknownNode and dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing root yields a response with AudioSources null, because the buffer was
            // never allocated and the nullable flag is passed to ShrinkArray.
            if ((Reader.IsEmptyElement)) {
                Reader.Skip();
                o.AudioSources = ((global::Ion.Services.Web.OnVif.Common.AudioSource[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSource), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.EndElement) 
                        && ((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.None)))) {
                if ((((System.Xml.XmlNodeType)(Reader.NodeType) == System.Xml.XmlNodeType.Element))) {
                    // Only AudioSources elements in the media WSDL namespace are collected. Other
                    // children are reported through UnknownNode and skipped.
                    if ((((object)(Reader.LocalName) == (object)this.id4_AudioSources) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))) {
                        // Grows the buffer when the count reaches its length, so the indexed store
                        // that follows stays in range.
                        a_0 = ((global::Ion.Services.Web.OnVif.Common.AudioSource[])(EnsureArrayIndex(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSource))));
                        a_0[ca_0++] = this.Read81_AudioSource(false, false);
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:AudioSources");
                    }
                } else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:AudioSources");
                }
                Reader.MoveToContent();
                // Throws if the loop stops moving the reader forward, which guards against
                // spinning on input that does not advance it.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // The result is trimmed to the number read. For example, two AudioSources elements
            // give an array of length 2.
            o.AudioSources = ((global::Ion.Services.Web.OnVif.Common.AudioSource[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSource), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one AudioSource. The token comes from an unqualified attribute and Channels from a
        /// schema-namespace child. Unrecognized attributes and elements are stored in AnyAttr and
        /// Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioSource Read81_AudioSource(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            if (((object)(xsiType) == null) || ((((object)(xsiType.Name) == (object)this.id5_AudioSource) 
                            && ((object)(xsiType.Namespace) == (object)this.id6_Item)))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if ((isNull == true)) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioSource o;
            o = new Ion.Services.Web.OnVif.Common.AudioSource();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            global::System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            // Slot 0 marks the token and slot 1 marks Channels. Slots 2 and 3 are never set.
            System.Boolean[] paramsRead = new System.Boolean[4];
            while (Reader.MoveToNextAttribute()) {
                // Only an attribute with no namespace named token sets the token. A namespaced
                // token is treated as an extra attribute.
                if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)this.id7_token) && ((object)(Reader.NamespaceURI) == (object)this.id3_Item)) {
                    o.token = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // The attribute is rebuilt as a node of Document so it stays valid after the
                    // reader moves on. It is then added to the AnyAttr buffer.
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)(Document.ReadNode(Reader));
                    ParseWsdlArrayType(attr);
                    a_1 = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(a_1, ca_1, typeof(global::System.Xml.XmlAttribute))));
                    a_1[ca_1++] = attr;
                }
            }
            // Both arrays are assigned before the empty check, so a self-closing AudioSource still
            // gets its captured attributes.
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement)) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.EndElement) 
                        && ((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.None)))) {
                if ((((System.Xml.XmlNodeType)(Reader.NodeType) == System.Xml.XmlNodeType.Element))) {
                    // Only the first Channels counts. A repeated Channels element goes to Any. The
                    // text is parsed as an invariant int, so "2" gives 2, and non-numeric text
                    // throws.
                    if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)this.id8_Channels) && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)) {
                        o.Channels = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else {
                        // Any other child element, in any namespace, is kept as an XmlElement in
                        // Any, in document order.
                        a_0 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                        a_0[ca_0++] = (global::System.Xml.XmlElement)(ReadXmlNode(false));
                    }
                } else {
                    // Text or other non-element content is reported through UnknownNode and not
                    // stored.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Channels");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Trims both buffers to their counts. An empty buffer gives null.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Runs before reading starts and interns every name the read methods compare against. The
        /// empty string stands for "no namespace", used for the token attribute and the xsi:type
        /// name check.
        /// </summary>
        protected override void InitIDs() {
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id5_AudioSource = Reader.NameTable.Add(@"AudioSource");
            this.id1_GetAudioSourcesResponse = Reader.NameTable.Add(@"GetAudioSourcesResponse");
            this.id4_AudioSources = Reader.NameTable.Add(@"AudioSources");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id8_Channels = Reader.NameTable.Add(@"Channels");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
}
