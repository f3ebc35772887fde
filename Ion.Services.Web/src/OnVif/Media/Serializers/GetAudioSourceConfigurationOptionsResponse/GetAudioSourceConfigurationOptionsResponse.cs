/*
 * Turns a GetAudioSourceConfigurationOptionsResponse object into XML in the ONVIF media namespace
 * and reads it back. The nesting is fixed: the response element holds one Options element, and
 * Options holds repeated InputTokensAvailable strings, any extra attributes and one Extension
 * element of arbitrary child elements. The writer and the reader each walk that nesting top-down,
 * one method per level, and the public entry method handles the document root before handing off
 * to the next level. GetAudioSourceConfigurationOptionsResponseSerializer routes XmlSerializer
 * calls to these entry methods. XmlSerializerContract maps the response type, through a type key,
 * to that serializer and to the entry method names.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetAudioSourceConfigurationOptionsResponse {
    
    
    /// <summary>
    /// Each level is written only when its value is non-null. Every nested call passes isNullable
    /// false, so a null Options or Extension produces no element at all rather than an xsi:nil tag.
    /// </summary>
    public class XmlSerializationWriterGetAudioSourceConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// Entry point for writing. A null response still produces a root element, only an empty
        /// one, so the output is a document with one root in either case. TopLevelElement marks the
        /// next element as the document root before that element is written.
        /// </summary>
        public void Write5_Item(object o) {
            WriteStartDocument();
            if ((o == null)) {
                WriteEmptyTag(@"GetAudioSourceConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            Write4_Item(@"GetAudioSourceConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse)o), false, false);
        }
        
        /// <summary>
        /// Writes the response element and its Options child. With needType false, an object whose
        /// runtime type is a subclass is rejected with an exception instead of being written as the
        /// base type, because no xsi:type would record the difference.
        /// </summary>
        private void Write4_Item(string n, string ns, Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            // Write4_Item is only called with needType false, so no xsi:type is written on this
            // path.
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            Write3_Item(@"Options", @"http://www.onvif.org/ver10/media/wsdl", ((Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions)o.Options), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the Options element: extra attributes first, then one InputTokensAvailable
        /// element per array entry in array order, then the Extension element. Attributes must come
        /// before any child element, since an XML writer cannot add attributes to an element once
        /// its content has started.
        /// </summary>
        private void Write3_Item(string n, string ns, Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioSourceConfigurationOptions", @"http://www.onvif.org/ver10/schema");
            // AnyAttr holds attributes not mapped to a property. A null array writes none, and
            // each attribute is copied onto the Options element as it is.
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if ((a != null)) {
                int ca = ((int)a.Length);
                for (int i = 0; (i < ca); i++) {
                    System.Xml.XmlAttribute attr = a[i];
                    WriteXmlAttribute(attr, ((object)(o)));
                }
            }
            // A null array and an empty array both produce no InputTokensAvailable elements. For
            // example, {"a","b"} yields two sibling elements in that order.
            string[] a0 = ((string[])o.InputTokensAvailable);
            if ((a0 != null)) {
                int ca0 = ((int)a0.Length);
                for (int i0 = 0; (i0 < ca0); i0++) {
                    // Each token is written as a text-only element in the schema namespace, not
                    // the media namespace used by the Options element itself.
                    WriteElementString(@"InputTokensAvailable", @"http://www.onvif.org/ver10/schema", ((string)a0[i0]));
                }
            }
            Write2_AudioSourceOptionsExtension(@"Extension", @"http://www.onvif.org/ver10/schema", ((Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension)o.Extension), false, false);
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Writes the Extension element and copies each element in Any under it, keeping its own
        /// name and namespace. The extension adds no fields of its own.
        /// </summary>
        private void Write2_AudioSourceOptionsExtension(string n, string ns, Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension o, bool isNullable, bool needType) {
            if ((o == null)) {
                if (isNullable) {
                    WriteNullTagLiteral(n, ns);
                }
                return;
            }
            if ((!needType && (o.GetType() != typeof(Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension)))) {
                throw CreateUnknownTypeException(o);
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(@"AudioSourceOptionsExtension", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlElement[] a = ((System.Xml.XmlElement[])o.Any);
            if ((a != null)) {
                int ca = ((int)a.Length);
                for (int i = 0; (i < ca); i++) {
                    if (((a[i] != null) 
                                || (a[i] == null))) {
                        WriteElementLiteral(((System.Xml.XmlNode)(a[i])), @"", null, false, true);
                    }
                    else  {
                        throw CreateInvalidAnyTypeException(a[i]);
                    }
                }
            }
            WriteEndElement(o);
        }
        
        /// <summary>
        /// Nothing is registered here; every type is written by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
    
    /// <summary>
    /// Reads the same nesting the writer produces. Each Read method creates the object, handles
    /// attributes, returns early for a self-closing element, then loops over child nodes until the
    /// matching end tag, leaving the reader just past the element it read.
    /// </summary>
    public class XmlSerializationReaderGetAudioSourceConfigurationOptionsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Entry point for reading. An element with the expected name and namespace is read and a
        /// different element throws. When the content is not an element at all, the node goes to
        /// UnknownNode and null is returned.
        /// </summary>
        public object Read5_Item() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((object)(Reader.LocalName) == (object)(id1_Item) 
                            && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read4_Item(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetAudioSourceConfigurationOptionsResponse");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Reads the response element. paramsRead[0] lets Options be taken once; a second Options
        /// element, any other element and any text inside the response all go to UnknownNode
        /// instead of overwriting the first value.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse Read4_Item(bool isNullable, bool checkType) {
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
            Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse o = new Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse();
            bool[] paramsRead = new bool[1];
            // Every attribute other than a namespace declaration is reported through UnknownNode,
            // because the response type keeps no attributes.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing response element returns an object whose Options is never assigned.
            // Skip moves the reader past it so the caller continues at the next sibling.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // ReaderCount and the iteration counter let CheckReaderCount detect a loop that has
            // stopped advancing the reader.
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id4_Options)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        o.Options = Read3_Item(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Options");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Options");
                }
                // MoveToContent skips whitespace and comments, so the next test sees an element or
                // an end tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the Options element. Extra attributes go into one growing array and
        /// InputTokensAvailable values into another, with ca_1 and ca_0 counting the used slots.
        /// ShrinkArray then trims each array to its count, and because isNullable is true, a list
        /// that received no items becomes null rather than an empty array.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions Read3_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(id5_Item)) 
                            || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions o = new Ion.Services.Web.OnVif.Common.AudioSourceConfigurationOptions();
            string[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the current attribute into an XmlAttribute, so it
                    // survives after the reader moves on.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns an array with room at index ca_1, enlarging a full
                    // or null array, so the store that follows never overruns.
                    a_1 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute))));
                    a_1[ca_1++] = attr;
                }
            }
            // Sets both properties from what has been read so far; no InputTokensAvailable has
            // been read yet, so that property is null here. Both are assigned again on the
            // empty-element path and after the child loop.
            o.InputTokensAvailable = ((string[])(ShrinkArray(a_0, ca_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.InputTokensAvailable = ((string[])(ShrinkArray(a_0, ca_0, typeof(string), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // InputTokensAvailable has no paramsRead flag because it repeats. Each
                    // occurrence is appended, so three such elements give a three-item array in
                    // document order.
                    if ((((object)(Reader.LocalName) == (object)(id7_InputTokensAvailable)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        a_0 = ((string[])(EnsureArrayIndex(a_0, ca_0, typeof(string))));
                        a_0[ca_0++] = Reader.ReadElementString();
                    }
                    else if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id8_Extension)) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        o.Extension = Read2_AudioSourceOptionsExtension(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:InputTokensAvailable, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:InputTokensAvailable, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // This assignment after the loop is what makes the InputTokensAvailable values read
            // inside the loop visible on the object.
            o.InputTokensAvailable = ((string[])(ShrinkArray(a_0, ca_0, typeof(string), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads the Extension element. Attributes other than namespace declarations go to
        /// UnknownNode. Every child element, whatever its name or namespace, is read whole with
        /// ReadXmlNode into Any, and text between children goes to UnknownNode.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension Read2_AudioSourceOptionsExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(id9_AudioSourceOptionsExtension)) 
                            || ((object)(xsiType.Namespace) != (object)(id6_Item))))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension o = new Ion.Services.Web.OnVif.Common.AudioSourceOptionsExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // A self-closing Extension still assigns Any, which stays null because nothing was
                // collected.
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Each field holds the NameTable copy of a name or namespace. The Read methods compare
        /// reader names against these fields by reference, which matches only because the reader
        /// returns the same atomized string instance from its NameTable.
        /// </summary>
        string id5_Item;
        string id2_Item;
        string id7_InputTokensAvailable;
        string id8_Extension;
        string id3_Item;
        string id1_Item;
        string id6_Item;
        string id4_Options;
        string id9_AudioSourceOptionsExtension;
        
        /// <summary>
        /// Must run before any Read method. Adding the strings to Reader.NameTable, instead of
        /// comparing against literals, is what makes the reference comparisons in the Read methods
        /// valid.
        /// </summary>
        protected override void InitIDs() {
            id5_Item = Reader.NameTable.Add(@"AudioSourceConfigurationOptions");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id7_InputTokensAvailable = Reader.NameTable.Add(@"InputTokensAvailable");
            id8_Extension = Reader.NameTable.Add(@"Extension");
            id3_Item = Reader.NameTable.Add(@"");
            id1_Item = Reader.NameTable.Add(@"GetAudioSourceConfigurationOptionsResponse");
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id4_Options = Reader.NameTable.Add(@"Options");
            id9_AudioSourceOptionsExtension = Reader.NameTable.Add(@"AudioSourceOptionsExtension");
        }
    }
    
    /// <summary>
    /// Shared base that pairs this file's reader and writer with an XmlSerializer, so a subclass
    /// only has to choose the entry methods and the start element it accepts.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetAudioSourceConfigurationOptionsResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetAudioSourceConfigurationOptionsResponse();
        }
    }
    
    /// <summary>
    /// Serializer for the response type alone. It accepts input only when the reader is on a
    /// response start element in the media namespace, and it forwards both directions to
    /// Write5_Item and Read5_Item.
    /// </summary>
    public sealed class GetAudioSourceConfigurationOptionsResponseSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetAudioSourceConfigurationOptionsResponse", @"http://www.onvif.org/ver10/media/wsdl");
        }
        
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetAudioSourceConfigurationOptionsResponse)writer).Write5_Item(objectToSerialize);
        }
        
        /// <summary>
        /// The cast holds because CreateReader in the base class supplies this reader type.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetAudioSourceConfigurationOptionsResponse)reader).Read5_Item();
        }
    }
    
    /// <summary>
    /// Describes this file's serializers to XmlSerializer. The string key combines the type's full
    /// name and the media namespace, and ReadMethods, WriteMethods and TypedSerializers must use
    /// the identical key so a lookup in one table finds the matching entry in the others.
    /// </summary>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
        
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Returns a new reader on each access, so no reading state is shared between callers.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderGetAudioSourceConfigurationOptionsResponse();
            }
        }
        
        /// <summary>
        /// Built on first use into a local table and stored only when the field is still null, so
        /// the field never points at a half-filled table.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read5_Item";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <summary>
        /// Filled the same way as ReadMethods, mapping the type key to a new serializer instance.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:", new GetAudioSourceConfigurationOptionsResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetAudioSourceConfigurationOptionsResponse();
            }
        }
        
        /// <summary>
        /// Filled the same way as ReadMethods, mapping the type key to the writer's entry method
        /// name.
        /// </summary>
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write5_Item";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Only the exact response type is accepted; a subclass returns false.
        /// </summary>
        public override bool CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer for the response type and null for any other type, so callers
        /// must check for null.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Web.OnVif.Media.GetAudioSourceConfigurationOptionsResponse))) {
                return new GetAudioSourceConfigurationOptionsResponseSerializer();
            }
            return null;
        }
    }
}
