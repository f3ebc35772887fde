/*
 * Serializes and parses a DeleteUsers request, which carries a list of user names, each in its own
 * Username element in the device WSDL namespace. The writer emits the root and one child per name.
 * The reader walks the children, collects the names into a growing buffer and trims that buffer at
 * the end. DeleteUsersSerializer joins the two through the XmlSerializer1 factory, and
 * XmlSerializerContract registers it under one key shared by all of its tables. The reader's name
 * checks only work after InitIDs has atomized those names in the same reader's name table.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Device.Serializers.DeleteUsers {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Xml;
    
    
    /// <remarks/>
    public class XmlSerializationWriterDeleteUsers : System.Xml.Serialization.XmlSerializationWriter {
        
        /// <summary>
        /// A null request still produces a document, one holding only an empty DeleteUsers element.
        /// </summary>
        public void Write4_DeleteUsers(object o) {
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag(@"DeleteUsers" , @"http://www.onvif.org/ver10/device/wsdl");
                return;
            }
            TopLevelElement();
            Write3_DeleteUsers(@"DeleteUsers", @"http://www.onvif.org/ver10/device/wsdl", ((Ion.Services.Web.OnVif.Device.DeleteUsers)o), false, false);
        }
        
        private void Write3_DeleteUsers(string n, string ns, Ion.Services.Web.OnVif.Device.DeleteUsers o, bool isNullable, bool needType) {
            if ((object)o == null) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Device.DeleteUsers)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            string[] a_Username = ((string[])o.Username);
            if (a_Username != null) {
                for (int ia = 0; ia < a_Username.Length; ia++) {
                    // Each name, duplicates included, becomes a separate Username element in array
                    // order, so ["a","a"] yields two elements.
                    WriteElementString(@"Username", @"http://www.onvif.org/ver10/device/wsdl", ((string)a_Username[ia]));
                }
            }
            WriteEndElement(o);
        }
        
        protected override void InitCallbacks() {
        }
    }

    /// <remarks/>
    public class XmlSerializationReaderDeleteUsers : System.Xml.Serialization.XmlSerializationReader {
        
        /// <remarks/>
        public object Read4_DeleteUsers() {
            // Returns null when, after MoveToContent, the reader is not on an element, for example
            // at the end of the input.
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                // Names are compared by reference. This works because the reader atomizes names in
                // its NameTable and InitIDs added these strings to that same table.
                if (((object) Reader.LocalName == (object)id1_DeleteUsers) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read3_DeleteUsers(false, false);
                }
                else {
                    // A root element with any other name or namespace is an error, not something
                    // to skip.
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:DeleteUsers");
            }
            return (object)o;
        }
        
        private Ion.Services.Web.OnVif.Device.DeleteUsers Read3_DeleteUsers(bool isNullable, bool checkType) {
            // xsi:type is read only when checkType is true. Read4_DeleteUsers passes false for
            // both flags, so the root is neither type-checked nor read as nullable.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
            // A missing xsi:type, or one matching id3_Item in the device namespace, is accepted;
            // any other type throws.
            if (xsiType == null || ((object) ((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object) ((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
            else
                throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.DeleteUsers o;
            o = new Ion.Services.Web.OnVif.Device.DeleteUsers();
            string[] a_0 = null;
            int ca_0 = 0;
            // Attributes other than namespace declarations go to UnknownNode, and none of them are
            // mapped onto the object.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing DeleteUsers has no end tag to consume, so it is skipped and returned
            // with the empty name buffer.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Username = (string[])ShrinkArray(a_0, ca_0, typeof(string), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters let CheckReaderCount detect a pass in which the reader did not move
            // forward, which stops an endless loop on malformed input.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (((object) Reader.LocalName == (object)id4_Username && (object) Reader.NamespaceURI == (object)id2_Item)) {
                        // EnsureArrayIndex grows the buffer once ca_0, the number of names stored
                        // so far, reaches its length.
                        a_0 = (string[])EnsureArrayIndex(a_0, ca_0, typeof(string)); a_0[ca_0++] = Reader.ReadElementString();
                    }
                    else {
                        // Unexpected elements and other node kinds go to UnknownNode, together
                        // with the expected Username name for its report.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:Username");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:Username");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // The buffer is trimmed to ca_0 entries, so three Username elements give an array of
            // length three.
            o.Username = (string[])ShrinkArray(a_0, ca_0, typeof(string), true);
            ReadEndElement();
            return o;
        }
        
        protected override void InitCallbacks() {
        }

        string id2_Item;
        string id3_Item;
        string id4_Username;
        string id1_DeleteUsers;

        /// <summary>
        /// This must run before any Read method, because the reference comparisons above depend on
        /// these exact atomized strings.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id3_Item = Reader.NameTable.Add(@"");
            id4_Username = Reader.NameTable.Add(@"Username");
            id1_DeleteUsers = Reader.NameTable.Add(@"DeleteUsers");
        }
    }
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        /// <summary>
        /// Creates the reader and writer that DeleteUsersSerializer later casts back to their
        /// concrete types.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderDeleteUsers();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterDeleteUsers();
        }
    }
    
    /// <remarks/>
    public sealed class DeleteUsersSerializer : XmlSerializer1 {
        
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Only a DeleteUsers start element in the device namespace is accepted; IsStartElement
            // first skips whitespace and comments.
            return xmlReader.IsStartElement(@"DeleteUsers", @"http://www.onvif.org/ver10/device/wsdl");
        }
        
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterDeleteUsers)writer).Write4_DeleteUsers(objectToSerialize);
        }
        
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderDeleteUsers)reader).Read4_DeleteUsers();
        }
    }

    /// <remarks/>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Caches for the three tables below, each filled on first access and keyed by the same
        /// type-and-namespace string.
        /// </summary>
        private global::System.Collections.Hashtable readMethods = null;
        private global::System.Collections.Hashtable writeMethods = null;
        private global::System.Collections.Hashtable typedSerializers = null;

        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderDeleteUsers(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterDeleteUsers(); } }

        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.DeleteUsers:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read4_DeleteUsers";
                    // The table is built in a local and stored only while the field is still null,
                    // so later accesses reuse the first stored table.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.DeleteUsers:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write4_DeleteUsers";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.DeleteUsers:http://www.onvif.org/ver10/device/wsdl::False:", new DeleteUsersSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact DeleteUsers type is supported, so subclasses return false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.DeleteUsers)) return true;
            return false;
        }

        public override global::System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer for DeleteUsers on every call, and null for any other type.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.DeleteUsers)) return new DeleteUsersSerializer();
            return null;
        }
    }
}
#pragma warning restore 1591
