/*
 * Parses a RemoveScopesResponse element and its repeated ScopeItem children into a
 * RemoveScopesResponse object, and connects that parser and a matching writer to XmlSerializer.
 * Inside the reader, InitIDs interns the names, Read3 validates the root, and Read2 fills the
 * ScopeItem array. XmlSerializer1 creates the reader and writer. RemoveScopesResponseSerializer
 * forwards Serialize and Deserialize to their entry methods. XmlSerializerContract publishes
 * lookup tables and factories keyed by the response type.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Device;

namespace Ion.Services.Web.OnVif.Device.Serializers.RemoveScopesResponse {
    public class XmlSerializationReaderRemoveScopesResponse : System.Xml.Serialization.XmlSerializationReader {
        private string id2_Item;
        private string id1_RemoveScopesResponse;
        private string id3_Item;
        private string id4_ScopeItem;

        /// <summary>
        /// If the root is not an element, UnknownNode reports it and the method returns null. A
        /// root element with another name or namespace throws instead.
        /// </summary>
        public object Read3_RemoveScopesResponse() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                if (((object)Reader.LocalName == (object)id1_RemoveScopesResponse) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read2_RemoveScopesResponse(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:RemoveScopesResponse");
            }
            return ((object)(o));
        }

        /// <summary>
        /// Read3 passes false for both flags, so the xsi:type and xsi:nil steps are skipped. If
        /// enabled, the type check would accept either a missing xsi:type or one whose name matches
        /// id3_Item in the id2_Item namespace.
        /// </summary>
        Ion.Services.Web.OnVif.Device.RemoveScopesResponse Read2_RemoveScopesResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || (((object)xsiType.Name == (object)id3_Item) && ((object)xsiType.Namespace == (object)id2_Item))) { }
                else throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.RemoveScopesResponse o;
            o = new Ion.Services.Web.OnVif.Device.RemoveScopesResponse();
            string[] a_1 = null;
            int ia_1 = 0;
            // Every attribute except namespace declarations is reported and then ignored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // For an empty element no buffer is ever allocated, so ShrinkArray, called with
            // isNullable true, leaves ScopeItem null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.ScopeItem = ((string[])ShrinkArray(a_1, ia_1, typeof(string), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Name and namespace are compared by reference, which works only with the
                    // interned strings from InitIDs.
                    if (((object)Reader.LocalName == (object)id4_ScopeItem) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        // The buffer grows as needed. For example, two ScopeItem children plus a
                        // stray text node leave ia_1 at 2: the text node goes to UnknownNode, and
                        // the stored array has two entries.
                        a_1 = ((string[])EnsureArrayIndex(a_1, ia_1, typeof(string)));
                        a_1[ia_1++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:ScopeItem");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:ScopeItem");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to the ia_1 collected values; ReadEndElement then consumes the
            // closing tag.
            o.ScopeItem = ((string[])ShrinkArray(a_1, ia_1, typeof(string), true));
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Must run before any read so that the reference comparisons in Read3 and Read2 can match.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id1_RemoveScopesResponse = Reader.NameTable.Add(@"RemoveScopesResponse");
            id3_Item = Reader.NameTable.Add(@"");
            id4_ScopeItem = Reader.NameTable.Add(@"ScopeItem");
        }
    }

    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderRemoveScopesResponse();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterRemoveScopesResponse();
        }
    }

    public sealed class RemoveScopesResponseSerializer : XmlSerializer1 {

        /// <summary>
        /// Checks only the start element's name and namespace; the content is not examined.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"RemoveScopesResponse", @"http://www.onvif.org/ver10/device/wsdl");
        }

        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterRemoveScopesResponse)writer).Write3_RemoveScopesResponse(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderRemoveScopesResponse)reader).Read3_RemoveScopesResponse();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderRemoveScopesResponse(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterRemoveScopesResponse(); } }

        System.Collections.Hashtable readMethods = null;

        /// <summary>
        /// Built once into a local variable and stored only if the field is still unset. It maps
        /// the response type key to the name of the read entry method.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.RemoveScopesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read3_RemoveScopesResponse";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        System.Collections.Hashtable writeMethods = null;

        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.RemoveScopesResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write3_RemoveScopesResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        System.Collections.Hashtable typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.RemoveScopesResponse:http://www.onvif.org/ver10/device/wsdl::False:", new Ion.Services.Web.OnVif.Device.Serializers.RemoveScopesResponse.RemoveScopesResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Device.RemoveScopesResponse)) return true;
            return false;
        }

        /// <summary>
        /// Only the exact response type gets a serializer. Any other type, including a subclass,
        /// gets null.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Device.RemoveScopesResponse)) return new Ion.Services.Web.OnVif.Device.Serializers.RemoveScopesResponse.RemoveScopesResponseSerializer();
            return null;
        }
    }
}
