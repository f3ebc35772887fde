/*
 * Converts RemoveScopes requests between objects and XML. The writer emits the element with
 * repeated ScopeItem children, and the reader parses that same shape back into a string array.
 * XmlSerializer1 creates the reader and writer on demand. RemoveScopesSerializer routes Serialize
 * and Deserialize to their entry methods. XmlSerializerContract exposes lookup tables and
 * factories keyed by the RemoveScopes type. All name comparisons in the reader depend on the
 * strings that InitIDs interns.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Device;

namespace Ion.Services.Web.OnVif.Device.Serializers.RemoveScopes {
    public class XmlSerializationWriterRemoveScopes : System.Xml.Serialization.XmlSerializationWriter {

        /// <summary>
        /// Entry point for writing. A null object still produces an empty RemoveScopes root
        /// element.
        /// </summary>
        public void Write3_RemoveScopes(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"RemoveScopes", @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write2_RemoveScopes(@"RemoveScopes", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.RemoveScopes)o), false, false);
        }

        /// <summary>
        /// With needType false, only exact RemoveScopes instances are accepted; subclass instances
        /// throw.
        /// </summary>
        void Write2_RemoveScopes(string n, string ns, Ion.Services.Web.OnVif.Device.RemoveScopes o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Device.RemoveScopes)) throw CreateUnknownTypeException(o);

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            {
                // Each scope becomes a separate ScopeItem element in the root's namespace. A null
                // or empty array yields a root element with no children.
                string[] a = (System.String[])((System.Object)o.ScopeItem);
                if (a != null) {
                    for (int ia = 0; ia < a.Length; ia++) {
                        WriteElementString(@"ScopeItem", @"http://www.onvif.org/ver10/device/wsdl", ((System.String)a[ia]));
                    }
                }
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }

    public class XmlSerializationReaderRemoveScopes : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Interned copies of the element names and namespace, filled by InitIDs. The read methods
        /// compare these to the reader's current names by reference, which works only because both
        /// sides come from the same NameTable.
        /// </summary>
        private string id2_Item;
        private string id1_RemoveScopes;
        private string id3_Item;
        private string id4_ScopeItem;

        /// <summary>
        /// A matching root element is parsed by Read2. A root element with a different name or
        /// namespace throws. A non-element node is passed to UnknownNode, and the method then
        /// returns null.
        /// </summary>
        public object Read3_RemoveScopes() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                if (((object)Reader.LocalName == (object)id1_RemoveScopes) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read2_RemoveScopes(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:RemoveScopes");
            }
            return ((object)(o));
        }

        /// <summary>
        /// Both flags arrive as false, so neither the xsi:type check nor the xsi:nil check runs.
        /// ScopeItem values collect in the buffer a_1, with ia_1 counting the filled slots, and the
        /// buffer is trimmed to that count at the end.
        /// </summary>
        Ion.Services.Web.OnVif.Device.RemoveScopes Read2_RemoveScopes(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (xsiType == null || (((object)xsiType.Name == (object)id3_Item) && ((object)xsiType.Namespace == (object)id2_Item))) { }
                else throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.RemoveScopes o;
            o = new Ion.Services.Web.OnVif.Device.RemoveScopes();
            string[] a_1 = null;
            int ia_1 = 0;
            // Attributes other than namespace declarations have no matching member, so they are
            // reported through UnknownNode and not stored.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty element has no children to read. ShrinkArray receives a null buffer with
            // isNullable true, so ScopeItem is left null rather than set to an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.ScopeItem = ((string[])ShrinkArray(a_1, ia_1, typeof(string), true));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Continues until the closing tag or the end of input. Matching ScopeItem elements are
            // collected; every other node is reported as unknown.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((object)Reader.LocalName == (object)id4_ScopeItem) && ((object)Reader.NamespaceURI == (object)id2_Item)) {
                        // EnsureArrayIndex grows the buffer once ia_1 reaches its length. For
                        // example, three ScopeItem children leave ia_1 at 3, and ShrinkArray then
                        // returns a three-element array.
                        a_1 = ((string[])EnsureArrayIndex(a_1, ia_1, typeof(string)));
                        // ReadElementString consumes the whole child element, so the reader has
                        // already moved past it. Its text passes through CollapseWhitespace before
                        // it is stored.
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
                // Stops the loop from spinning when an iteration fails to advance the reader.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.ScopeItem = ((string[])ShrinkArray(a_1, ia_1, typeof(string), true));
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Must run before any read. NameTable.Add returns the shared instance for each string, and
        /// the reference comparisons in the read methods depend on that instance.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id1_RemoveScopes = Reader.NameTable.Add(@"RemoveScopes");
            id3_Item = Reader.NameTable.Add(@"");
            id4_ScopeItem = Reader.NameTable.Add(@"ScopeItem");
        }
    }

    /// <summary>
    /// Creates the RemoveScopes reader and writer whenever the XmlSerializer machinery asks for
    /// them.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderRemoveScopes();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterRemoveScopes();
        }
    }

    public sealed class RemoveScopesSerializer : XmlSerializer1 {

        /// <summary>
        /// Accepts input only when the reader is positioned on a RemoveScopes start element in the
        /// expected namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"RemoveScopes", @"http://www.onvif.org/ver10/device/wsdl");
        }

        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterRemoveScopes)writer).Write3_RemoveScopes(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderRemoveScopes)reader).Read3_RemoveScopes();
        }
    }

    /// <summary>
    /// Describes this serializer to XmlSerializer. Every member recognizes only the RemoveScopes
    /// type.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Each access returns a new reader instance; Writer behaves the same way.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderRemoveScopes(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterRemoveScopes(); } }

        System.Collections.Hashtable readMethods = null;

        /// <summary>
        /// Maps the type key to the name of the read entry method. The table is built in a local
        /// variable and stored only if the field is still null, so later calls reuse the stored
        /// table.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.RemoveScopes:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read3_RemoveScopes";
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
                    _tmp[@"Ion.Services.Web.OnVif.Device.RemoveScopes:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write3_RemoveScopes";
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
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.RemoveScopes:http://www.onvif.org/ver10/device/wsdl::False:", new Ion.Services.Web.OnVif.Device.Serializers.RemoveScopes.RemoveScopesSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Device.RemoveScopes)) return true;
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call for RemoveScopes, and null for any other type.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if (type == typeof(Ion.Services.Web.OnVif.Device.RemoveScopes)) return new Ion.Services.Web.OnVif.Device.Serializers.RemoveScopes.RemoveScopesSerializer();
            return null;
        }
    }
}
