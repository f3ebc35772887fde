/*
 * Converts GetAudioSourceConfigurationsResponse objects to and from XML, where the root holds zero
 * or more Configurations elements, each an AudioSourceConfiguration.
 * GetAudioSourceConfigurationsResponseSerializer is the XmlSerializer callers use. Its base,
 * XmlSerializer1, supplies a fresh reader or writer for each operation, and the overrides cast
 * these back to their concrete types to reach Read75_Item or Write75_Item. XmlSerializerContract
 * exposes the same reader, writer and serializer through XmlSerializerImplementation, keyed by a
 * type-and-namespace string. On reading, InitIDs atomizes every expected name in the reader's name
 * table so the read methods can match names by reference.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Media;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourceConfigurationsResponse {
    
    
    public sealed class GetAudioSourceConfigurationsResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Only a start element with this exact local name and the media WSDL namespace is
        /// accepted. Any other root, or a root in another namespace, returns false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("GetAudioSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        /// <summary>
        /// The cast holds because CreateWriter in XmlSerializer1 always returns this writer type.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioSourceConfigurationsResponse)(writer)).Write75_Item(objectToSerialize);
        }
        
        /// <summary>
        /// The cast holds because CreateReader in XmlSerializer1 always returns this reader type.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioSourceConfigurationsResponse)(reader)).Read75_Item();
        }
    }

    /// <summary>
    /// Abstract base that ties the serializer to its reader and writer. Each call returns a new
    /// instance, so no reader or writer state carries over from one operation to the next.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioSourceConfigurationsResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioSourceConfigurationsResponse();
        }
    }
}

namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourceConfigurationsResponse {
    
    
    /// <summary>
    /// Lookup tables that map one handled type to its read method, write method and serializer.
    /// Every table and method here recognizes only GetAudioSourceConfigurationsResponse.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// Built on first use by ReadMethods. Until then it is null.
        /// </summary>
        private System.Collections.Hashtable readMethods;
        
        private System.Collections.Hashtable writeMethods;
        
        private System.Collections.Hashtable typedSerializers;
        
        /// <summary>
        /// Returns a new reader on every access, so callers share no reader state.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioSourceConfigurationsResponse();
            }
        }
        
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioSourceConfigurationsResponse();
            }
        }
        
        /// <summary>
        /// Builds the table in a local variable and publishes it only if the field is still null.
        /// The field therefore never holds a half-filled table. The key joins the type name, the
        /// namespace and a False flag, and the value names the entry method on the reader.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read75_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Built in the same lazy way as ReadMethods, with the same key. Here the key maps to the
        /// writer's entry method.
        /// </summary>
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write75_Item";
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
                    // Add is used rather than an indexer set, so adding a second entry with the
                    // same key would throw. The table is built with exactly one entry.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioSourceConfigurationsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Compares the type exactly, so a subclass of the response type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Any type other than the response type gets null rather than a serializer, so callers
        /// must check the result.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse))) {
                return new GetAudioSourceConfigurationsResponseSerializer();
            }
            return null;
        }
    }
    
    public class XmlSerializationWriterGetAudioSourceConfigurationsResponse : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Writes a full document. A null object produces an empty root tag, and with no children
        /// the reader turns that back into a response whose Configurations is null.
        /// </summary>
        public void Write75_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetAudioSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            this.Write74_Item(@"GetAudioSourceConfigurationsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse)(o)), false, false);
        }
        
        private void Write74_Item(string n, string ns, global::Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // needType is false from the entry point, so only the exact response type is written.
            // A derived instance throws.
            if (!needType) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // Each array entry becomes its own Configurations element, with no wrapper element
            // around them. For example, two entries give two sibling elements. A null array writes
            // nothing.
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[] a_0 = ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])(o.Configurations));
            if ((a_0 != null)) {
                for (int ia_0 = 0; ia_0 < a_0.Length; ia_0++) {
                    // A null entry in the array is skipped silently, because isNullable is false.
                    // Reading the output back therefore yields a shorter array.
                    this.Write73_AudioSourceConfiguration(@"Configurations", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)(a_0[ia_0])), false, false);
                }
            }
            WriteEndElement(o);
        }
        
        private void Write73_AudioSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // The same exact-type check applies per entry, so every item in the array must be a
            // plain AudioSourceConfiguration.
            if (!needType) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioSourceConfiguration", @"http://www.onvif.org/ver10/schema");
            // The token attribute and any extra attributes must be written before the first child
            // element, while the start tag is still open.
            WriteAttribute(@"token", @"", ((global::System.String)(o.token)));
            global::System.Xml.XmlAttribute[] a_2 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_2 != null)) {
                for (int ia_2 = 0; ia_2 < a_2.Length; ia_2++) {
                    global::System.Xml.XmlAttribute attr = a_2[ia_2];
                    WriteXmlAttribute(((global::System.Xml.XmlNode)(attr)), o);
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)(o.Name)));
            // UseCount is a value type, so it is written even when zero, for example as "0".
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString(((global::System.Int32)(o.UseCount))));
            WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)(o.SourceToken)));
            // Unrecognized elements captured on reading are written back after the known fields,
            // so they survive a read-then-write round trip.
            global::System.Xml.XmlElement[] a_9 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_9 != null)) {
                for (int ia_9 = 0; ia_9 < a_9.Length; ia_9++) {
                    if (((((global::System.Xml.XmlElement)(a_9[ia_9])) != null) 
                                || (a_9[ia_9] == null))) {
                        WriteElementLiteral(((global::System.Xml.XmlNode)(a_9[ia_9])), @"", null, false, true);
                    }
                    else {
                        throw CreateInvalidAnyTypeException(a_9[ia_9]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Reads the response from XML. Each field holds a name atomized by InitIDs. Because XmlReader
    /// returns atomized strings from the same name table, the read methods compare names by
    /// reference instead of by content.
    /// </summary>
    public class XmlSerializationReaderGetAudioSourceConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        string id1_Item;
        string id2_Item;
        string id9_UseCount;
        string id10_SourceToken;
        string id5_AudioSourceConfiguration;
        string id7_token;
        string id3_Item;
        string id8_Name;
        string id6_Item;
        string id4_Configurations;
        
        /// <summary>
        /// Entry point. It skips leading whitespace and declarations, then requires the root
        /// element. A root with another name throws. If there is no element at all, it is reported
        /// through UnknownNode and null is returned.
        /// </summary>
        public object Read75_Item() {
            System.Object o = null;
            Reader.MoveToContent();
            if ((((System.Xml.XmlNodeType)(Reader.NodeType) == System.Xml.XmlNodeType.Element))) {
                if ((((object)(Reader.LocalName) == (object)this.id1_Item) 
                            && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))) {
                    // Both flags are false, so no xsi:nil or xsi:type check is made on the root.
                    o = this.Read74_Item(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetAudioSourceConfigurationsResponse");
            }
            return ((object)(o));
        }
        
        private global::Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            // xsi:type is only read when checkType is set. When it is present, it must name this
            // type in the media WSDL namespace, or the method throws.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            if (((object)(xsiType) == null) || ((((object)(xsiType.Name) == (object)this.id3_Item) 
                            && ((object)(xsiType.Namespace) == (object)this.id2_Item)))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            // Returning here happens only when isNullable was set and the element carried xsi:nil.
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse o;
            o = new global::Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationsResponse();
            // Growable buffer and count for the Configurations elements read so far. The buffer
            // may be longer than the count until it is shrunk at the end.
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[] a_0 = null;
            int ca_0 = 0;
            System.Boolean[] paramsRead = new System.Boolean[1];
            // The response element defines no attributes of its own, so every attribute except
            // namespace declarations goes to UnknownNode and is not stored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing root has no children. ShrinkArray with a zero count and the nullable
            // flag leaves Configurations null rather than empty.
            if ((Reader.IsEmptyElement)) {
                Reader.Skip();
                o.Configurations = ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount uses these counters to stop the loop if an iteration does not
            // advance the reader, which prevents a hang on input that does not move the reader
            // forward.
            int readerCount0 = ReaderCount;
            while (((((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.EndElement) 
                        && ((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.None)))) {
                if ((((System.Xml.XmlNodeType)(Reader.NodeType) == System.Xml.XmlNodeType.Element))) {
                    if ((((object)(Reader.LocalName) == (object)this.id4_Configurations) 
                                && ((object)(Reader.NamespaceURI) == (object)this.id2_Item))) {
                        // Grows the buffer when ca_0 has reached its length, so the store below
                        // always has room.
                        a_0 = ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])(EnsureArrayIndex(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration))));
                        // Child Configurations elements may repeat without limit. For example,
                        // three of them leave ca_0 at 3.
                        a_0[ca_0++] = this.Read73_AudioSourceConfiguration(false, false);
                    }
                    else {
                        // A child element with another name or namespace is handed to UnknownNode.
                        // It does not stop the loop and is not kept.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                } else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // The buffer is trimmed to the count read, so three elements give an array of length
            // 3. With none read, the result is null.
            o.Configurations = ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one AudioSourceConfiguration. The token comes from an attribute, Name, UseCount
        /// and SourceToken come from child elements, and everything else is kept in AnyAttr and Any
        /// so it is not lost.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration Read73_AudioSourceConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
            if (((object)(xsiType) == null) || ((((object)(xsiType.Name) == (object)this.id5_AudioSourceConfiguration) 
                            && ((object)(xsiType.Namespace) == (object)this.id6_Item)))) {
            }
            else {
                throw this.CreateUnknownTypeException(xsiType);
            }
            }
            if ((isNull == true)) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration();
            global::System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            global::System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            // Each slot marks one known member as already read. Slot 2 is the token attribute, and
            // slots 0, 1 and 3 are Name, UseCount and SourceToken. Slots 4 and 5 are never set.
            System.Boolean[] paramsRead = new System.Boolean[6];
            while (Reader.MoveToNextAttribute()) {
                // The token attribute must have no namespace, which id3_Item holds as the empty
                // string. A token attribute carrying a namespace prefix does not match and lands
                // in AnyAttr.
                if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)this.id7_token) && ((object)(Reader.NamespaceURI) == (object)this.id3_Item)) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Each unrecognized attribute is copied into a node owned by Document, so it
                    // outlives the reader's position and can be written back later.
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)(Document.ReadNode(Reader));
                    ParseWsdlArrayType(attr);
                    a_5 = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(a_5, ca_5, typeof(global::System.Xml.XmlAttribute))));
                    a_5[ca_5++] = attr;
                }
            }
            // Any and AnyAttr are set before the empty-element check so that a self-closing
            // element still leaves both members assigned.
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if ((Reader.IsEmptyElement)) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.EndElement) 
                        && ((System.Xml.XmlNodeType)(Reader.NodeType) != System.Xml.XmlNodeType.None)))) {
                if ((((System.Xml.XmlNodeType)(Reader.NodeType) == System.Xml.XmlNodeType.Element))) {
                    // The flag makes only the first Name count. A second Name element falls
                    // through to the final branch and is stored in Any. For example, with Name a
                    // followed by Name b, o.Name is "a" and the second element goes to Any.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)this.id8_Name) && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)this.id9_UseCount) && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)) {
                        // XmlConvert parses invariant text, so "7" becomes 7. Text that is not a
                        // valid int, or an empty element, throws a FormatException. A missing
                        // UseCount element leaves the field at its default.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] && ((object)(Reader.LocalName) == (object)this.id10_SourceToken) && ((object)(Reader.NamespaceURI) == (object)this.id6_Item)) {
                        o.SourceToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else {
                        // Elements in any namespace that are not recognized here, including
                        // repeats of known ones, are read as XmlElement nodes into Any.
                        a_4 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex(a_4, ca_4, typeof(global::System.Xml.XmlElement))));
                        a_4[ca_4++] = (global::System.Xml.XmlElement)(ReadXmlNode(false));
                    }
                } else {
                    // Non-element content such as text between children goes to UnknownNode and is
                    // not stored.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:SourceToken");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Trims both buffers to their counts. An empty list becomes null.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// The base class calls this once the reader is set up and before reading starts. Each Add
        /// returns the name table's shared string instance, which is what makes the reference
        /// comparisons above valid.
        /// </summary>
        protected override void InitIDs() {
            this.id1_Item = Reader.NameTable.Add(@"GetAudioSourceConfigurationsResponse");
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            this.id9_UseCount = Reader.NameTable.Add(@"UseCount");
            this.id10_SourceToken = Reader.NameTable.Add(@"SourceToken");
            this.id5_AudioSourceConfiguration = Reader.NameTable.Add(@"AudioSourceConfiguration");
            this.id7_token = Reader.NameTable.Add(@"token");
            // The empty string stands for "no namespace". It is matched against the token
            // attribute's namespace and against the type name in the xsi:type check.
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id8_Name = Reader.NameTable.Add(@"Name");
            this.id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id4_Configurations = Reader.NameTable.Add(@"Configurations");
        }
    }
}
