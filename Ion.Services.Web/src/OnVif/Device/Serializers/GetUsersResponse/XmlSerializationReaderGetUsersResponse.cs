/*
 * Deserializes a GetUsersResponse message. Read6 accepts only the matching root element, and Read5
 * collects any number of User children into an array. Read4 fills each User from Username,
 * Password, UserLevel and Extension children while keeping unknown attributes as raw XML, Read3
 * keeps every Extension child element verbatim, and Read1 maps UserLevel text to the enum. As in
 * the other reader, names are compared by reference to atoms added in InitIDs. The later classes
 * wire this reader into the XmlSerializer machinery: a typed serializer whose CanDeserialize
 * checks the root name, and a contract that maps the type to its methods through lazily built
 * tables.
 */
namespace Ion.Services.Web.OnVif.Device.Serializers.GetUsersResponse {
    public class XmlSerializationReaderGetUsersResponse : System.Xml.Serialization.XmlSerializationReader {

        /// <summary>
        /// Name-table atoms filled by InitIDs. Until then they are null and no element would match.
        /// </summary>
        string id8_UserLevel;
        string id6_Username;
        string id9_Extension;
        string id10_UserExtension;
        string id3_Item;
        string id7_Password;
        string id4_User;
        string id5_Item;
        string id1_GetUsersResponse;
        string id2_Item;

        /// <summary>
        /// Same root check as the system-log reader. A root element with the wrong name throws, and
        /// a non-element node is reported and yields null.
        /// </summary>
        public object Read6_GetUsersResponse() {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                if (((object) Reader.LocalName == (object)id1_GetUsersResponse) && ((object) Reader.NamespaceURI == (object)id2_Item)) {
                    o = Read5_GetUsersResponse(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:GetUsersResponse");
            }
            return (object)o;
        }
        
        /// <summary>
        /// Builds the response from its User children. Unlike SystemLog, User has no paramsRead
        /// guard, so every User element in the device namespace is appended, in document order.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.GetUsersResponse Read5_GetUsersResponse(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if ((object) xsiType.Name != id3_Item || (object) xsiType.Namespace != id2_Item)
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Device.GetUsersResponse o;
            o = new Ion.Services.Web.OnVif.Device.GetUsersResponse();
            // Users are gathered in a growable buffer, with ca_0 counting them. Example: three
            // User children leave ca_0 at 3, and ShrinkArray returns an array of exactly three.
            Ion.Services.Web.OnVif.Common.User[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // For a self-closing response no buffer exists, so User ends up null rather than
                // an empty array.
                o.User = (Ion.Services.Web.OnVif.Common.User[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.User), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // User elements are matched in the device namespace (id2_Item), while the
                    // fields inside each User are matched in the schema namespace (id5_Item).
                    if ((object) Reader.LocalName == (object)id4_User && (object) Reader.NamespaceURI == (object)id2_Item) {
                        a_0 = (Ion.Services.Web.OnVif.Common.User[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.User));
                        a_0[ca_0++] = Read4_User(false, false);
                    }
                    else {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:User");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:User");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Runs for any non-empty response, so a response with only unknown children also
            // leaves User null.
            o.User = (Ion.Services.Web.OnVif.Common.User[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.User), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one User. Its fields may come in any order, and each is taken at most once. A
        /// repeated Username, for instance, is reported and skipped, keeping the first value.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.User Read4_User(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if ((object) xsiType.Name != id4_User || (object) xsiType.Namespace != id5_Item)
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.User o;
            o = new Ion.Services.Web.OnVif.Common.User();
            System.Xml.XmlAttribute[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[5];
            // Every attribute that is not a namespace declaration is kept as an XmlAttribute node
            // in AnyAttr. Document.ReadNode builds each node from the reader's current attribute.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlAttribute));
                    a_0[ca_0++] = attr;
                }
            }
            // ShrinkArray leaves AnyAttr null when no extra attribute was seen. Later assignments
            // use the same buffer and count, so they give the same result.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    if (!paramsRead[0] && ((object) Reader.LocalName == (object)id6_Username) && ((object) Reader.NamespaceURI == (object)id5_Item)) {
                        o.Username = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object) Reader.LocalName == (object)id7_Password) && ((object) Reader.NamespaceURI == (object)id5_Item)) {
                        o.Password = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object) Reader.LocalName == (object)id8_UserLevel) && ((object) Reader.NamespaceURI == (object)id5_Item)) {
                        // The enum text is read whole and converted by Read1_UserLevel. An
                        // unrecognized value throws and ends the whole deserialization.
                        o.UserLevel = Read1_UserLevel(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object) Reader.LocalName == (object)id9_Extension) && ((object) Reader.NamespaceURI == (object)id5_Item)) {
                        // Extension is handed to Read3_UserExtension, which consumes the element
                        // including its end tag.
                        o.Extension = Read3_UserExtension(false, false);
                        paramsRead[3] = true;
                    }
                    else {
                        // Unknown elements and repeats of fields already read end up here and are
                        // skipped without changing the User.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Username, http://www.onvif.org/ver10/schema:Password, http://www.onvif.org/ver10/schema:UserLevel, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Username, http://www.onvif.org/ver10/schema:Password, http://www.onvif.org/ver10/schema:UserLevel, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Every child element, whatever its name or namespace, is stored in Any in document order.
        /// Attributes other than xmlns are reported and dropped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.UserExtension Read3_UserExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null)) {
                if ((object) xsiType.Name != id10_UserExtension || (object) xsiType.Namespace != id5_Item)
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.UserExtension o;
            o = new Ion.Services.Web.OnVif.Common.UserExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                    // ReadXmlNode(false) captures the child with its whole subtree and leaves the
                    // reader after it.
                    a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else {
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // An Extension whose only content is text ends with a null Any, because text goes to
            // UnknownNode and allocates no buffer.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Matching is exact and case-sensitive. "Operator" maps to UserLevel.Operator, while
        /// "operator" or text with surrounding whitespace falls to the default and throws an
        /// exception naming the text and the enum type.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.UserLevel Read1_UserLevel(string s) {
            switch (s) {
                case @"Administrator": return Ion.Services.Web.OnVif.Common.UserLevel.Administrator;
                case @"Operator": return Ion.Services.Web.OnVif.Common.UserLevel.Operator;
                case @"User": return Ion.Services.Web.OnVif.Common.UserLevel.User;
                case @"Anonymous": return Ion.Services.Web.OnVif.Common.UserLevel.Anonymous;
                case @"Extended": return Ion.Services.Web.OnVif.Common.UserLevel.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.UserLevel));
            }
        }
        
        public XmlSerializationReaderGetUsersResponse() {
        }
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Interns every name and namespace the Read methods compare against. It must run on the
        /// current Reader before Read6_GetUsersResponse.
        /// </summary>
        protected override void InitIDs() {
            id8_UserLevel = Reader.NameTable.Add(@"UserLevel");
            id6_Username = Reader.NameTable.Add(@"Username");
            id9_Extension = Reader.NameTable.Add(@"Extension");
            id10_UserExtension = Reader.NameTable.Add(@"UserExtension");
            id3_Item = Reader.NameTable.Add(@"");
            id7_Password = Reader.NameTable.Add(@"Password");
            id4_User = Reader.NameTable.Add(@"User");
            id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id1_GetUsersResponse = Reader.NameTable.Add(@"GetUsersResponse");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
        }
    }
}
namespace Ion.Services.Web.OnVif.Device.Serializers.GetUsersResponse {

    /// <summary>
    /// Abstract base pairing the GetUsersResponse reader and writer. GetUsersResponseSerializer
    /// below supplies the per-message overrides.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {

        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderGetUsersResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterGetUsersResponse();
        }
    }
}
namespace Ion.Services.Web.OnVif.Device.Serializers.GetUsersResponse {
    using System;
    using System.Xml.Serialization;

    /// <summary>
    ///   <para>Provides a typed XmlSerializer implementation.</para>
    /// </summary>
    public sealed class GetUsersResponseSerializer : XmlSerializer1 {
        
        /// <summary>
        /// Checks only the root element's local name and namespace. IsStartElement first moves to
        /// content, so the reader position can change.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"GetUsersResponse", @"http://www.onvif.org/ver10/device/wsdl");
        }
        
        /// <summary>
        /// Casts the writer to the GetUsersResponse writer created by CreateWriter and writes the
        /// object as the document root.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterGetUsersResponse)writer).Write6_GetUsersResponse(objectToSerialize);
        }
        
        /// <summary>
        /// The cast holds because CreateReader in the base class returns this reader type.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderGetUsersResponse)reader).Read6_GetUsersResponse();
        }
    }
}
namespace Ion.Services.Web.OnVif.Device.Serializers.GetUsersResponse {
    using System;
    using System.Collections;
    using System.Xml.Serialization;

    ///<summary>
    ///Supports XmlSerializer infrastructure
    ///</summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// Caches for the table properties below, each built on first access.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        private System.Collections.Hashtable writeMethods = null;
        private System.Collections.Hashtable typedSerializers = null;

        /// <summary>
        /// XmlSerializationReader object providing deserializer method
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader { get {
            // Each access returns a new reader instance.
            return new XmlSerializationReaderGetUsersResponse();
        } }

        /// <summary>
        /// Dictionary of the deserializer methods, key is a unique string like
        /// # Typename : # Namespace : # <IsNullable>#, Value being the name of the particular
        /// method in the derived XmlSerializationReader object that deserializes a specific element
        /// </summary>
        public override System.Collections.Hashtable ReadMethods { get {
            // Built lazily on first use and cached. The key combines the type name, namespace and
            // nullability flag separated by colons. The value names the reader's public entry
            // method.
            if (this.readMethods == null) {
                System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                _tmp["Ion.Services.Web.OnVif.Device.GetUsersResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Read6_GetUsersResponse";
                if (this.readMethods == null) this.readMethods = _tmp;
            }
            return this.readMethods;
        } }

        /// <summary>
        /// XmlSerializationWriter object providing serializer method
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationWriter Writer { get {
            return new XmlSerializationWriterGetUsersResponse();
        } }

        /// <summary>
        /// Dictionary of the serializer methods, key is a unique string
        /// like #Typename#:#Namespace#:#<IsNullable>#, Value being the name
        /// of the particular method in the derived XmlSerializationWriter object that serializes a specific type
        /// </summary>
        public override System.Collections.Hashtable WriteMethods { get {
            // Same lazy pattern and key as ReadMethods, mapped to the writer's entry method name.
            if (this.writeMethods == null) {
                System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                _tmp["Ion.Services.Web.OnVif.Device.GetUsersResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = "Write6_GetUsersResponse";
                if (this.writeMethods == null) this.writeMethods = _tmp;
            }
            return this.writeMethods;
        } }

        /// <summary>
        /// Dictionary of the root serializers
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers { get {
            // Maps the same key to one GetUsersResponseSerializer instance that is created once
            // and reused.
            if (this.typedSerializers == null) {
                System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                _tmp.Add("Ion.Services.Web.OnVif.Device.GetUsersResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetUsersResponseSerializer());
                if (this.typedSerializers == null) this.typedSerializers = _tmp;
            }
            return this.typedSerializers;
        } }

        ///<summary>
        ///Supports XmlSerializer infrastructure
        ///</summary>
        public override System.Boolean CanSerialize(System.Type type) {
            // Only the exact GetUsersResponse type is supported; subclasses return false.
            if (type == typeof(Ion.Services.Web.OnVif.Device.GetUsersResponse)) return true;
            return false;
        }

        ///<summary>
        ///Supports XmlSerializer infrastructure
        ///</summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Returns a new serializer on every call, or null for any other type.
            if (type == typeof(Ion.Services.Web.OnVif.Device.GetUsersResponse)) return new GetUsersResponseSerializer();
            return null;
        }
    }
}
