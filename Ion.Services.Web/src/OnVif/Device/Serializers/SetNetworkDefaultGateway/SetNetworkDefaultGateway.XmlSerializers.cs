/*
 * Converts SetNetworkDefaultGateway objects, which carry two string arrays, IPv4Address and
 * IPv6Address, to and from XML in the ONVIF device namespace. The writer emits one child element
 * per array entry, with all IPv4Address elements before all IPv6Address elements. The reader
 * collects children of either name, in any order, into growable buffers and trims them into the
 * two arrays at the end. XmlSerializer1 and SetNetworkDefaultGatewaySerializer connect
 * XmlSerializer's Serialize and Deserialize to the Write4 and Read4 entry points.
 * XmlSerializerContract maps the type to those methods and to a serializer instance.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Ion.Services.Web.OnVif.Device.Serializers.SetNetworkDefaultGateway {
    public class XmlSerializationWriterSetNetworkDefaultGateway : System.Xml.Serialization.XmlSerializationWriter {
        public void Write4_SetNetworkDefaultGateway(object o)
        {
            this.WriteStartDocument();
            // Null input still yields an empty SetNetworkDefaultGateway root element.
            if (o == null)
            {
                this.WriteEmptyTag(@"SetNetworkDefaultGateway", @"http://www.onvif.org/ver10/device/wsdl");
            }
            else
            {
                this.TopLevelElement();
                this.Write3_SetNetworkDefaultGateway(@"SetNetworkDefaultGateway", @"http://www.onvif.org/ver10/device/wsdl", ((global::Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway)o), false, false);
            }
        }

        void Write3_SetNetworkDefaultGateway(string n, string ns, global::Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway o, bool isNullable, bool needType) {
            if ((object)o == null)
            {
                if (isNullable)
                    this.WriteNullTagLiteral(n, ns);
                return;
            }

            if (!needType)
            {
                var t = o.GetType();
                // Throws for any runtime type other than SetNetworkDefaultGateway itself,
                // including subclasses.
                if (!(t == typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway)))
                {
                    throw this.CreateUnknownTypeException(o);
                }
            }
            this.WriteStartElement(n, ns, o, false, null);
            // Write4 passes false for needType, so the type check above runs and no xsi:type
            // attribute is written.
            if (needType) this.WriteXsiType(null, @"http://www.onvif.org/ver10/device/wsdl");
            {
                var a = (System.String[])((global::Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway)o).@IPv4Address;
                // A null array writes no elements, and neither does an empty one. On reading, a
                // name with no elements comes back null, so an empty array does not round-trip as
                // empty.
                if (a != null)
                {
                    // Entries are written in array order; a two-entry IPv4Address array gives two
                    // consecutive IPv4Address elements.
                    for (int ia = 0; ia < ((System.String[])a).Length; ia++)
                    {
                        this.WriteElementString(@"IPv4Address", @"http://www.onvif.org/ver10/device/wsdl", ((System.String)((System.String[])a)[ia]));
                    }
                }
            }
            {
                // All IPv6Address elements follow every IPv4Address element in the output.
                var a = (System.String[])((global::Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway)o).@IPv6Address;
                if (a != null)
                {
                    for (int ia = 0; ia < ((System.String[])a).Length; ia++)
                    {
                        this.WriteElementString(@"IPv6Address", @"http://www.onvif.org/ver10/device/wsdl", ((System.String)((System.String[])a)[ia]));
                    }
                }
            }
            this.WriteEndElement(o);
        }

        protected override void InitCallbacks() {
        }
    }

    public class XmlSerializationReaderSetNetworkDefaultGateway : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Returns null when the next content node is not an element, and throws when the root
        /// element has another name or namespace.
        /// </summary>
        public object Read4_SetNetworkDefaultGateway() {
            object en_SetNetworkDefaultGateway = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Names are compared by reference against the NameTable strings stored by InitIDs.
                if (((object)Reader.LocalName == (object)id1_SetNetworkDefaultGateway) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    en_SetNetworkDefaultGateway = Read3_SetNetworkDefaultGateway(false, false);
                }
                else
                {
                    throw this.CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:SetNetworkDefaultGateway");
            }
            return (object)en_SetNetworkDefaultGateway;
        }

        global::Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway Read3_SetNetworkDefaultGateway(bool isNullable, bool checkType) {
            // Read4 passes false for both flags, so that path has no xsi:type check and no nil
            // handling.
            var xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = this.ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) {}
                else
                    throw this.CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway o;
            o = new global::Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway();
            // a_3/ca_3 and a_4/ca_4 are the buffer and count for IPv4Address and IPv6Address. A
            // buffer can be longer than its count until ShrinkArray trims it.
            System.String[] a_3 = null;
            int ca_3 = 0;
            System.String[] a_4 = null;
            int ca_4 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // An empty root element still goes through ShrinkArray, so both properties get their
            // final values before returning.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@IPv4Address = (System.String[])ShrinkArray(a_3, ca_3, typeof(System.String), true);
                o.@IPv6Address = (System.String[])ShrinkArray(a_4, ca_4, typeof(System.String), true);
                return o;
            }

            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Children are not tied to a position: IPv4Address and IPv6Address elements may be
            // interleaved, and each one is appended to its own buffer.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // There is no read-once flag for these names, so every repeated IPv4Address
                    // element adds another entry.
                    if (((object)Reader.LocalName == (object)id4_IPv4Address) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // EnsureArrayIndex returns a buffer large enough for index ca_3, growing
                        // it when full, so the post-increment write below stays in range.
                        a_3 = (System.String[])EnsureArrayIndex(a_3, ca_3, typeof(System.String));
                        // CollapseWhitespace trims the value and folds inner whitespace runs, so a
                        // value padded with spaces or newlines is stored trimmed.
                        a_3[ca_3++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else if (((object)Reader.LocalName == (object)id5_IPv6Address) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        a_4 = (System.String[])EnsureArrayIndex(a_4, ca_4, typeof(System.String));
                        a_4[ca_4++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else
                    {
                        // Unexpected elements and non-element nodes such as text are passed to
                        // UnknownNode, which consumes them so the loop can move on.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:IPv4Address, http://www.onvif.org/ver10/device/wsdl:IPv6Address");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:IPv4Address, http://www.onvif.org/ver10/device/wsdl:IPv6Address");
                }
                Reader.MoveToContent();
                // Guards against an iteration that leaves the reader where it was.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims each buffer to its count; for example, three IPv4Address elements give an
            // array of length three. With the last argument true, a name that never appeared
            // leaves its property null.
            o.@IPv4Address = (System.String[])ShrinkArray(a_3, ca_3, typeof(System.String), true);
            o.@IPv6Address = (System.String[])ShrinkArray(a_4, ca_4, typeof(System.String), true);
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks() {
        }

        string id2_Item;
        string id5_IPv6Address;
        string id1_SetNetworkDefaultGateway;
        string id3_Item;
        string id4_IPv4Address;

        /// <summary>
        /// Must run before reading, because the loop compares element names by reference to these
        /// strings.
        /// </summary>
        protected override void InitIDs() {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
            id5_IPv6Address = Reader.NameTable.Add(@"IPv6Address");
            id1_SetNetworkDefaultGateway = Reader.NameTable.Add(@"SetNetworkDefaultGateway");
            id3_Item = Reader.NameTable.Add(@"");
            id4_IPv4Address = Reader.NameTable.Add(@"IPv4Address");
        }
    }

    /// <summary>
    /// Pairs the SetNetworkDefaultGateway reader and writer with XmlSerializer. The serializer
    /// subclass below casts back to these concrete types.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderSetNetworkDefaultGateway();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterSetNetworkDefaultGateway();
        }
    }

    public sealed class SetNetworkDefaultGatewaySerializer : XmlSerializer1 {

        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            // Checks only the start element's name and namespace.
            return xmlReader.IsStartElement(@"SetNetworkDefaultGateway", @"http://www.onvif.org/ver10/device/wsdl");
        }

        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterSetNetworkDefaultGateway)writer).Write4_SetNetworkDefaultGateway(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderSetNetworkDefaultGateway)reader).Read4_SetNetworkDefaultGateway();
        }
    }

    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        public override System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderSetNetworkDefaultGateway(); } }

        public override System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterSetNetworkDefaultGateway(); } }

        /// <summary>
        /// The table is filled lazily into a temporary and published only if the field is still
        /// null, so the field only ever holds a complete table.
        /// </summary>
        Hashtable readMethods = null;

        public override System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    // Maps the type key to the name of the top-level read method.
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read4_SetNetworkDefaultGateway";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        Hashtable writeMethods = null;

        public override System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    Hashtable _tmp = new Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write4_SetNetworkDefaultGateway";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        Hashtable typedSerializers = null;

        public override System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    Hashtable _tmp = new Hashtable();
                    // A fresh serializer instance is created each time a new table is built.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway:http://www.onvif.org/ver10/device/wsdl::False:", new SetNetworkDefaultGatewaySerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type) {
            // Matches the exact type only; subclasses of SetNetworkDefaultGateway report false.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway)) return true; 
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            // Creates a new serializer on each call and returns null for any other type.
            if (type == typeof(global::Ion.Services.Web.OnVif.Device.SetNetworkDefaultGateway)) return new SetNetworkDefaultGatewaySerializer(); 
            return null; 
        }
    }
}
