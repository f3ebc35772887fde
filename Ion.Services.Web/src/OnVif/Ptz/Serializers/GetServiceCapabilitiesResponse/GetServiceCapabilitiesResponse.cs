/*
 * Turns an ONVIF PTZ GetServiceCapabilitiesResponse XML element into an
 * Ion.Services.Web.OnVif.Ptz.GetServiceCapabilitiesResponse object, reading its Capabilities child
 * with the EFlip and Reverse boolean attributes. Parsing goes Read4 (root element check) to Read3
 * (response body) to Read2 (capabilities). Every name test compares references against strings
 * that InitIDs added to the reader's NameTable. The serializer classes and XmlSerializerContract
 * connect these readers, and the matching writer type, to XmlSerializer, keyed on the single
 * supported type.
 */
namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetServiceCapabilitiesResponse {
    using System.Xml.Serialization;
    using System;
    
    
    #pragma warning disable 1591

    /// <summary>
    /// Pull parser for the response. Its id fields are empty until InitIDs runs against the current
    /// Reader, so parsing depends on that initialization happening first.
    /// </summary>
    public class XmlSerializationReaderGetServiceCapabilitiesResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds a string atomized in Reader.NameTable. The reader returns names
        /// atomized in that same table, so the `(object)` reference comparisons below stand in for
        /// string equality.
        /// </summary>
        private string id5_EFlip;
        
        private string id4_Capabilities;
        
        private string id2_Item;
        
        private string id3_Item;
        
        private string id1_GetServiceCapabilitiesResponse;
        
        private string id6_Reverse;
        
        /// <summary>
        /// Entry point used by Deserialize. It returns the parsed object, or null when the first
        /// content node is not an element.
        /// </summary>
        public object Read4_GetServiceCapabilitiesResponse() {
            object o = null;
            // MoveToContent skips whitespace, comments and processing instructions, so the checks
            // below see the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // An element with the right local name but another namespace fails this test and
                // throws below rather than being skipped.
                if (((object)(Reader.LocalName) == (object)(id1_GetServiceCapabilitiesResponse) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read3_GetServiceCapabilitiesResponse(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node here is passed to UnknownNode and o stays null, so the method
                // returns null instead of throwing.
                UnknownNode(null, @"http://www.onvif.org/ver20/ptz/wsdl:GetServiceCapabilitiesResponse");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Read4 calls this with isNullable and checkType both false, so no xsi:nil or xsi:type
        /// handling happens on that path.
        /// </summary>
        private Ion.Services.Web.OnVif.Ptz.GetServiceCapabilitiesResponse Read3_GetServiceCapabilitiesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // An xsi:type is accepted only when it is absent or matches id3_Item in the id2_Item
            // namespace. Any other type throws.
            if (((object)xsiType == null) || ((object)xsiType.Name == id3_Item && (object)xsiType.Namespace == id2_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Ptz.GetServiceCapabilitiesResponse o;
            o = new Ion.Services.Web.OnVif.Ptz.GetServiceCapabilitiesResponse();
            // paramsRead[0] ensures only the first matching Capabilities child is parsed. A second
            // one falls through to UnknownNode.
            bool[] paramsRead = new bool[1];
            // Attributes on the response element carry no data. Each one other than a namespace
            // declaration is reported as unknown.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // For `<GetServiceCapabilitiesResponse/>` the object is returned with Capabilities
            // left unset, and Skip moves past the element.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount compares the reader's progress against readerCount0 on each pass.
            // This stops the loop from spinning when a node is not consumed.
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_Capabilities && (object)Reader.NamespaceURI == (object)id2_Item)) {
                        o.Capabilities = Read2_Capabilities1(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        // Child elements with any other name or namespace are handed to
                        // UnknownNode and do not stop the loop.
                        UnknownNode((object)o, @"http://www.onvif.org/ver20/ptz/wsdl:Capabilities");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver20/ptz/wsdl:Capabilities");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the response's end tag so the caller's reader sits after the whole element.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Attributes are parsed first, then child elements. The two arrays a_3 (elements) and a_6
        /// (attributes) grow as items are found and are trimmed to their counts when assigned to
        /// Any and AnyAttr.
        /// </summary>
        private Capabilities1 Read2_Capabilities1(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            if (((object)xsiType == null) || ((object)xsiType.Name == id4_Capabilities && (object)xsiType.Namespace == id2_Item)) {
            }
            else
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Capabilities1 o;
            o = new Capabilities1();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_6 = null;
            int ca_6 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                // EFlip is taken only once and only when its namespace matches id3_Item. A
                // repeated EFlip goes to the catch-all branch and ends up in AnyAttr.
                if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_EFlip && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    // XmlConvert.ToBoolean accepts "true", "false", "1" and "0", with surrounding
                    // whitespace allowed. Any other value throws a FormatException out of
                    // deserialization.
                    o.EFlip = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    // The Specified flag records that the attribute was present, separating an
                    // explicit false from an absent EFlip.
                    o.EFlipSpecified = true;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id6_Reverse && (object)Reader.NamespaceURI == (object)id3_Item)) {
                    o.Reverse = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.ReverseSpecified = true;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the current attribute into an XmlAttribute, so
                    // unrecognized attributes are kept, not dropped.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns an array with room at index ca_6, growing it when
                    // full. After three extra attributes, ca_6 is 3 and AnyAttr gets exactly three
                    // entries.
                    a_6 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_6, ca_6, typeof(System.Xml.XmlAttribute)); a_6[ca_6++] = attr;
                }
            }
            // The values are assigned here so an object returned from the empty-element branch
            // still carries any attributes collected above.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For a self-closing Capabilities element, only attributes were read, so Any reflects
            // zero collected elements.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Every child element, whatever its name, is read as an XmlElement into a_3.
                    // Text and other non-element nodes go to UnknownNode instead.
                    a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement)); a_3[ca_3++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // These assignments run after the loop so Any and AnyAttr include every child element
            // gathered before the end tag.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_6, ca_6, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adding each name to Reader.NameTable returns the atomized instance the reader will hand
        /// back, which makes the reference comparisons in the Read methods valid.
        /// </summary>
        protected override void InitIDs() {
            id5_EFlip = Reader.NameTable.Add(@"EFlip");
            id4_Capabilities = Reader.NameTable.Add(@"Capabilities");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/ptz/wsdl");
            id3_Item = Reader.NameTable.Add(@"");
            id1_GetServiceCapabilitiesResponse = Reader.NameTable.Add(@"GetServiceCapabilitiesResponse");
            id6_Reverse = Reader.NameTable.Add(@"Reverse");
        }
    }

    /// <summary>
    /// Connects XmlSerializer's reader and writer creation to the response types. A fresh reader or
    /// writer is created for each call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetServiceCapabilitiesResponse();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetServiceCapabilitiesResponse();
        }
    }

    #pragma warning restore 1591

    /// <summary>
    /// Serializes and deserializes <see cref="Ion.Services.Web.OnVif.Ptz.GetServiceCapabilitiesResponse"/> objects.
    /// </summary>
    public sealed class GetServiceCapabilitiesResponseSerializer : XmlSerializer1 {

        /// <inheritdoc />
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Reports true only when the reader is positioned on the matching start element, which
            // is the same name and namespace Read4 checks.
            return xmlReader.IsStartElement(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver20/ptz/wsdl");
        }

        /// <inheritdoc />
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetServiceCapabilitiesResponse)writer).Write4_GetServiceCapabilitiesResponse(objectToSerialize);
        }

        /// <inheritdoc />
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            // The cast assumes the reader came from CreateReader, which always builds this reader
            // type.
            return ((XmlSerializationReaderGetServiceCapabilitiesResponse)reader).Read4_GetServiceCapabilitiesResponse();
        }
    }

    /// <summary>
    /// Lookup tables that let XmlSerializer find the serializer and the read and write method names
    /// for the one supported type.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        private global::System.Collections.Hashtable readMethods = null;
        
        private global::System.Collections.Hashtable writeMethods = null;
        
        private global::System.Collections.Hashtable typedSerializers = null;
        
        /// <inheritdoc />
        public override global::System.Xml.Serialization.XmlSerializationReader Reader {
            // Each access builds a new reader instance, so no parsing state is shared between
            // callers.
            get {
                return new XmlSerializationReaderGetServiceCapabilitiesResponse();
            }
        }
        
        /// <inheritdoc />
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterGetServiceCapabilitiesResponse();
            }
        }
        
        /// <inheritdoc />
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                // Tables are built on first access and cached. The second null check keeps the
                // first table assigned if another one was stored in the meantime.
                if ((this.readMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // The key combines the type name, namespace and a nullability flag. The same
                    // key is used in WriteMethods and TypedSerializers, so all three tables line
                    // up.
                    _tmp[@"Ion.Services.Web.OnVif.Ptz.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = @"Read4_GetServiceCapabilitiesResponse";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        /// <inheritdoc />
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Ptz.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/ptz/wsdl::False:"] = @"Write4_GetServiceCapabilitiesResponse";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <inheritdoc />
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    // Unlike the other tables, Add is used here, which would throw if the key were
                    // already present in _tmp.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Ptz.GetServiceCapabilitiesResponse:http://www.onvif.org/ver20/ptz/wsdl::False:", new global::Ion.Services.Web.OnVif.Ptz.Serializers.GetServiceCapabilitiesResponse.GetServiceCapabilitiesResponseSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <inheritdoc />
        public override global::System.Boolean CanSerialize(global::System.Type type) {
            // Only the exact GetServiceCapabilitiesResponse type matches. Derived types return
            // false.
            if ((type == typeof(global::Ion.Services.Web.OnVif.Ptz.GetServiceCapabilitiesResponse))) {
                return true;
            }
            return false;
        }
        
        /// <inheritdoc />
        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(global::System.Type type) {
            // Each call returns a new serializer instance. Any other type gets null, matching
            // CanSerialize.
            if ((type == typeof(global::Ion.Services.Web.OnVif.Ptz.GetServiceCapabilitiesResponse))) {
                return new global::Ion.Services.Web.OnVif.Ptz.Serializers.GetServiceCapabilitiesResponse.GetServiceCapabilitiesResponseSerializer();
            }
            return null;
        }
    }
}
