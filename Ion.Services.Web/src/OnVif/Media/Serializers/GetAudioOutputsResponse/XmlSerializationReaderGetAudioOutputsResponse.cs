/*
 * Turns a GetAudioOutputsResponse element from the ONVIF media namespace into a
 * GetAudioOutputsResponse object, and exposes the reader and writer to XmlSerializer through a
 * typed serializer and an XmlSerializerImplementation contract. Read83 checks the root, Read82
 * gathers every AudioOutputs child into an array, and Read81 reads each AudioOutput. Its only
 * named member is the token attribute, and the rest of each entry's content is kept in Any and
 * AnyAttr. Name checks compare references to strings that InitIDs adds to the reader's name table,
 * so InitIDs must run first. The contract's three tables share one key for the response type,
 * tying it to the read method, the write method and the typed serializer.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioOutputsResponse {
    using System.Xml;
    using System.Xml.Serialization;
    using System.Collections;
    
    
    public class XmlSerializationReaderGetAudioOutputsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Like the other id fields, this holds a name-table string filled in by InitIDs and
        /// compared by reference, not by value, in the read methods.
        /// </summary>
        private string id4_AudioOutputs;
        
        private string id2_Item;
        
        private string id6_Item;
        
        private string id3_Item;
        
        private string id5_AudioOutput;
        
        private string id7_token;
        
        private string id1_GetAudioOutputsResponse;
        
        /// <summary>
        /// Entry point used by Deserialize. A root element with another name or namespace throws;
        /// if no element is present, the node is reported as unknown and null is returned.
        /// </summary>
        public object Read83_GetAudioOutputsResponse() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(this.id1_GetAudioOutputsResponse)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read82_GetAudioOutputsResponse(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetAudioOutputsResponse");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Called with both flags false from Read83, so neither xsi:nil nor xsi:type is read on
        /// that path.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse Read82_GetAudioOutputsResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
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
            global::Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse o = new global::Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse();
            // a40 is the growing buffer for AudioOutputs and ca40 the number of entries actually
            // stored in it.
            global::Ion.Services.Web.OnVif.Common.AudioOutput[] a40 = null;
            int ca40 = 0;
            bool[] paramsRead = new bool[1];
            // The response element takes no named attributes; anything other than a namespace
            // declaration is reported as unknown.
            while (Reader.MoveToNextAttribute()) {
                if (!this.IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Returns from the attributes to the element so the empty-element test and
            // ReadStartElement see the element.
            Reader.MoveToElement();
            // <GetAudioOutputsResponse/> has no end tag to read, and it yields AudioOutputs null
            // because no buffer was ever created.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AudioOutputs = ((global::Ion.Services.Web.OnVif.Common.AudioOutput[])(this.ShrinkArray(((global::System.Array)(a40)), ca40, typeof(global::Ion.Services.Web.OnVif.Common.AudioOutput), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // Inputs for CheckReaderCount, which detects a loop that has stopped advancing the
            // reader.
            int whileIterations40 = 0;
            int readerCount40 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(this.id4_AudioOutputs)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                        // Example: five AudioOutputs children fit in the first buffer, and
                        // ShrinkArray afterwards copies them into an array of length 5.
                        a40 = ((global::Ion.Services.Web.OnVif.Common.AudioOutput[])(this.EnsureArrayIndex(((global::System.Array)(a40)), ca40, typeof(global::Ion.Services.Web.OnVif.Common.AudioOutput))));
                        a40[ca40++] = this.Read81_AudioOutput(false, false);
                    }
                    else {
                        // A child with another name or namespace, or any non-element node, is
                        // passed to UnknownNode and is not added to the list.
                        this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:AudioOutputs");
                    }
                }
                else {
                    this.UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:AudioOutputs");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations40, ref readerCount40);
            }
            // Trims to ca40 entries, or leaves AudioOutputs null when no child matched, before the
            // closing tag is read.
            o.AudioOutputs = ((global::Ion.Services.Web.OnVif.Common.AudioOutput[])(this.ShrinkArray(((global::System.Array)(a40)), ca40, typeof(global::Ion.Services.Web.OnVif.Common.AudioOutput), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one AudioOutput. Its token attribute is the only named member, so all other
        /// attributes and all child elements are kept for the writer to emit again.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.AudioOutput Read81_AudioOutput(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = ((checkType == true) ? this.GetXsiType() : null);
            bool isNull = false;
            if ((isNullable == true)) {
                isNull = this.ReadNull();
            }
            if (((checkType == true) 
                        && (xsiType != null))) {
                if ((((object)(xsiType.Name) != (object)(this.id5_AudioOutput)) 
                            || ((object)(xsiType.Namespace) != (object)(this.id6_Item)))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.AudioOutput o = new global::Ion.Services.Web.OnVif.Common.AudioOutput();
            global::System.Xml.XmlElement[] a59 = null;
            int ca59 = 0;
            global::System.Xml.XmlAttribute[] a60 = null;
            int ca60 = 0;
            bool[] paramsRead = new bool[3];
            // The first matching token attribute sets token; each other attribute that is not a
            // namespace declaration is captured for AnyAttr.
            while (Reader.MoveToNextAttribute()) {
                if ((((paramsRead[0] == false) 
                            && ((object)(Reader.LocalName) == (object)(this.id7_token))) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                    o.token = Reader.Value;
                    paramsRead[0] = true;
                }
                else {
                    if (!this.IsXmlnsAttribute(Reader.Name)) {
                        // Document.ReadNode copies the current attribute into an XmlAttribute of
                        // the reader's working document, so it outlives the reader's position.
                        global::System.Xml.XmlAttribute anyAttr = ((global::System.Xml.XmlAttribute)(this.Document.ReadNode(Reader)));
                        this.ParseWsdlArrayType(anyAttr);
                        a60 = ((global::System.Xml.XmlAttribute[])(this.EnsureArrayIndex(((global::System.Array)(a60)), ca60, typeof(global::System.Xml.XmlAttribute))));
                        a60[ca60++] = anyAttr;
                    }
                }
            }
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(((global::System.Array)(a59)), ca59, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(((global::System.Array)(a60)), ca60, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing AudioOutput only attributes can carry data, so both arrays are
            // set and no end tag is read.
            if ((Reader.IsEmptyElement == true)) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(((global::System.Array)(a60)), ca60, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(((global::System.Array)(a59)), ca59, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations59 = 0;
            int readerCount59 = base.ReaderCount;
            // With no named children, every child element is read whole into Any regardless of
            // name or namespace; for example <Extra/> and <Name>x</Name> both become entries, in
            // document order.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a59 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(((global::System.Array)(a59)), ca59, typeof(global::System.Xml.XmlElement))));
                    a59[ca59++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text or other non-element content inside an AudioOutput is reported as
                    // unknown.
                    this.UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations59, ref readerCount59);
            }
            // Counts become array lengths; a buffer never created leaves Any or AnyAttr null.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(this.ShrinkArray(((global::System.Array)(a60)), ca60, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(((global::System.Array)(a59)), ca59, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Add returns the table's existing instance for a string already present, which is what
        /// allows the read methods to compare names by reference.
        /// </summary>
        protected override void InitIDs() {
            this.id4_AudioOutputs = Reader.NameTable.Add(@"AudioOutputs");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id5_AudioOutput = Reader.NameTable.Add(@"AudioOutput");
            this.id7_token = Reader.NameTable.Add(@"token");
            this.id1_GetAudioOutputsResponse = Reader.NameTable.Add(@"GetAudioOutputsResponse");
        }
    }

    /// <summary>
    /// The XmlSerializer base creates its reader and writer through these overrides, pairing the
    /// two classes for this response type.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioOutputsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioOutputsResponse();
        }
    }
    
    public sealed class GetAudioOutputsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// True only when the next start tag is GetAudioOutputsResponse in the media namespace;
        /// IsStartElement skips whitespace and comments first.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAudioOutputsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioOutputsResponse)(writer)).Write83_GetAudioOutputsResponse(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioOutputsResponse)(reader)).Read83_GetAudioOutputsResponse();
        }
    }

    /// <summary>
    /// Lets XmlSerializer discover this serializer set: which type it supports, which read and
    /// write methods serve it, and which typed serializer to create.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// These three tables start null and are built on first access by the properties below.
        /// </summary>
        private global::System.Collections.Hashtable readMethods;
        
        private global::System.Collections.Hashtable writeMethods;
        
        private global::System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Each access creates a new reader, so separate callers do not share reader state.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioOutputsResponse();
            }
        }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioOutputsResponse();
            }
        }

        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // The table is filled in a local and published with one assignment, so the field
                // never holds a half-filled table; the second null test skips the store when
                // another caller has already published one.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // WriteMethods and TypedSerializers use this same key, which keeps the three
                    // tables aligned for the one supported type.
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read83_GetAudioOutputsResponse";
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
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write83_GetAudioOutputsResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }

        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Unlike the other two tables, this one holds a serializer instance and is
                    // filled with Add, which would throw on a duplicate key; each new table
                    // receives the key only once.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioOutputsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact GetAudioOutputsResponse type is accepted; a derived type or any other
        /// response type gives false.
        /// </summary>
        public override System.Boolean CanSerialize(global::System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new typed serializer for the supported type and null for any other type,
        /// matching CanSerialize.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
            if ((type == typeof(global::Ion.Services.Web.OnVif.Media.GetAudioOutputsResponse))) {
                return new GetAudioOutputsResponseSerializer();
            }
            return null;
        }
    }
}
