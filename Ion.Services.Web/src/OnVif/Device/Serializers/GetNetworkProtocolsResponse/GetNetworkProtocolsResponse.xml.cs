/*
 * Turns a GetNetworkProtocolsResponse XML element into a GetNetworkProtocolsResponse object
 * holding an array of NetworkProtocol entries, and plugs that reader into the XmlSerializer
 * machinery. InitIDs puts the element and namespace names into the reader's name table, and every
 * name check in the Read methods compares by reference against those atoms, so InitIDs must have
 * run before reading starts. Read6 checks the root element, Read5 gathers each NetworkProtocols
 * child through Read4, and Read4 fills Name, Enabled, the Port list, Extension and any extra
 * attributes, calling Read1 for the enum text and Read3 for the extension. The serializer and
 * contract classes route Deserialize to Read6 and Serialize to a matching writer class.
 */
using Ion.Services.Web.OnVif.Device;
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Device.Serializers.GetNetworkProtocolsResponse
{
    public class XmlSerializationReaderGetNetworkProtocolsResponse : XmlSerializationReader
    {
        /// <summary>
        /// Atomized names set by InitIDs; the reads compare Reader.LocalName and
        /// Reader.NamespaceURI to these with reference equality, which works only because the
        /// reader returns strings from the same name table.
        /// </summary>
        private string id9_Port;
        private string id7_Name;
        private string id4_NetworkProtocols;
        private string id10_Extension;
        private string id8_Enabled;
        private string id1_GetNetworkProtocolsResponse;
        private string id3_Item;
        private string id5_NetworkProtocol;
        private string id6_Item;
        private string id11_NetworkProtocolExtension;
        private string id2_Item;

        /// <summary>
        /// Nothing is registered here; each type in this file is read by its own Read method below.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        protected override void InitIDs()
        {
            id9_Port = Reader.NameTable.Add("Port");
            id7_Name = Reader.NameTable.Add("Name");
            id4_NetworkProtocols = Reader.NameTable.Add("NetworkProtocols");
            id10_Extension = Reader.NameTable.Add("Extension");
            id8_Enabled = Reader.NameTable.Add("Enabled");
            id1_GetNetworkProtocolsResponse = Reader.NameTable.Add("GetNetworkProtocolsResponse");
            id3_Item = Reader.NameTable.Add(@"");
            id5_NetworkProtocol = Reader.NameTable.Add("NetworkProtocol");
            // id6_Item is the namespace matched by NetworkProtocol's type and its Name, Enabled,
            // Port and Extension children.
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id11_NetworkProtocolExtension = Reader.NameTable.Add("NetworkProtocolExtension");
            // id2_Item is the namespace matched by the root element and its NetworkProtocols
            // children.
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// Entry point for deserialization: returns the parsed response, or null when the first
        /// content node is not an element.
        /// </summary>
        public object Read6_GetNetworkProtocolsResponse()
        {
            object result = null;
            // Skips whitespace, comments and the XML declaration so the check below sees the first
            // real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                if (((object)Reader.LocalName == (object)id1_GetNetworkProtocolsResponse) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    result = Read5_GetNetworkProtocolsResponse(false, false);
                }
                else
                {
                    // An element with any other name or namespace at the root is an error rather
                    // than being skipped.
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // A non-element node, such as the end of input, is handed to the unknown-node
                // handling and result stays null.
                UnknownNode(null, @"http://www.onvif.org/ver10/device/wsdl:GetNetworkProtocolsResponse");
            }
            return result;
        }

        /// <summary>
        /// Builds the response object; the only caller passes false for both flags, so the xsi:nil
        /// and xsi:type checks below do not run there.
        /// </summary>
        private Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse Read5_GetNetworkProtocolsResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }
            if (((checkType) && (!(xsiType == null))))
            {
                if (((((object)xsiType.Name != (object)id3_Item)
                            || ((object)xsiType.Namespace != (object)id2_Item))))
                {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
            {
                return null;
            }
            Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse o;
            o = new Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse();
            Ion.Services.Web.OnVif.Common.NetworkProtocol[] a_0 = default(Ion.Services.Web.OnVif.Common.NetworkProtocol[]);
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes other than namespace declarations are reported as unknown and are not
            // stored anywhere on the response.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            // Moves back from the last attribute to the element itself, so IsEmptyElement
            // describes the element.
            Reader.MoveToElement();
            // A self-closing element has no end tag, so it is skipped and ReadEndElement must not
            // be called; the protocol list is still set from the empty buffer.
            if ((Reader.IsEmptyElement))
            {
                Reader.Skip();
                o.NetworkProtocols = ((Ion.Services.Web.OnVif.Common.NetworkProtocol[])(ShrinkArray(a_0, ca_0,
                                    typeof(Ion.Services.Web.OnVif.Common.NetworkProtocol), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount compares the reader's progress with this count on each pass, so a
            // node that no branch consumes cannot keep the loop spinning.
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && ((int)Reader.NodeType != 0)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // Each NetworkProtocols element becomes one array entry; for example three
                    // such children leave ca_0 at 3 and give a three-item array after ShrinkArray.
                    if (((object)Reader.LocalName == (object)id4_NetworkProtocols) && ((object)Reader.NamespaceURI ==
                            (object)id2_Item))
                    {
                        // EnsureArrayIndex grows the buffer when ca_0 reaches its length, so the
                        // buffer can be longer than the number of items read.
                        a_0 = ((Ion.Services.Web.OnVif.Common.NetworkProtocol[])(EnsureArrayIndex(a_0, ca_0,
                                            typeof(Ion.Services.Web.OnVif.Common.NetworkProtocol))));
                        a_0[ca_0++] = Read4_NetworkProtocol(false, false);
                    }
                    else
                    {
                        // Elements with other names or namespaces are passed to the unknown-node
                        // handling and the loop moves on.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:NetworkProtocols");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/device/wsdl:NetworkProtocols");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the grown buffer down to the ca_0 items actually read.
            o.NetworkProtocols = ((Ion.Services.Web.OnVif.Common.NetworkProtocol[])(ShrinkArray(a_0, ca_0,
                                typeof(Ion.Services.Web.OnVif.Common.NetworkProtocol), true)));
            // Consumes the closing tag so the reader ends after this element.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds one NetworkProtocol; its only caller passes false for both flags, so the nil and
        /// xsi:type checks are skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkProtocol Read4_NetworkProtocol(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }
            if (((checkType) && (!(xsiType == null))))
            {
                if (((((object)xsiType.Name != (object)id5_NetworkProtocol)
                            || ((object)xsiType.Namespace != (object)id6_Item))))
                {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
            {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkProtocol o;
            o = new Ion.Services.Web.OnVif.Common.NetworkProtocol();
            int[] a_1 = default(int[]);
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_4 = default(System.Xml.XmlAttribute[]);
            int ca_4 = 0;
            bool[] paramsRead = new bool[5];
            // Every non-namespace attribute is read as an XmlAttribute node and kept in AnyAttr,
            // unlike the response element which only reports them.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(anyAttribute);
                    a_4 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute)))); a_4[ca_4++] = anyAttribute;
                }
            }
            o.Port = ((int[])(ShrinkArray(a_1, ca_1, typeof(int), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing element there are no Name, Enabled or Port children, so Port is
            // set from the empty buffer and no end tag is read.
            if ((Reader.IsEmptyElement))
            {
                Reader.Skip();
                o.Port = ((int[])(ShrinkArray(a_1, ca_1, typeof(int), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && ((int)Reader.NodeType != 0)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // Name is taken only the first time; a second Name element fails the
                    // paramsRead[0] test and drops through to UnknownNode.
                    if (((!paramsRead[0])
                                && (((object)Reader.LocalName == (object)id7_Name) && ((object)Reader.NamespaceURI == (object)id6_Item))))
                    {
                        // The element text goes through Read1, so a value outside the known
                        // protocol names throws.
                        o.Name = Read1_NetworkProtocolType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1])
                                && (((object)Reader.LocalName == (object)id8_Enabled) && ((object)Reader.NamespaceURI == (object)id6_Item))))
                    {
                        // XmlConvert.ToBoolean accepts true, false, 1 and 0, so an Enabled value
                        // of 1 gives true and any other text throws.
                        o.Enabled = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (((object)Reader.LocalName == (object)id9_Port) && ((object)Reader.NamespaceURI == (object)id6_Item))
                    {
                        // XmlConvert.ToInt32 throws when the text is not an integer in range.
                        a_1 = ((int[])(EnsureArrayIndex(a_1, ca_1, typeof(int)))); a_1[ca_1++] = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                    }
                    else if (((!paramsRead[3])
                                && (((object)Reader.LocalName == (object)id10_Extension) && ((object)Reader.NamespaceURI == (object)id6_Item))))
                    {
                        o.Extension = Read3_NetworkProtocolExtension(false, false);
                        paramsRead[3] = true;
                    }
                    else
                    {
                        // Any other element, or a repeat of Name, Enabled or Extension, is handed
                        // to the unknown-node handling.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:Enabled, http://www.onvif.org/ver10/schema:Port, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.Port = ((int[])(ShrinkArray(a_1, ca_1, typeof(int), true)));
            // Port and AnyAttr are trimmed to their counts before the end tag is consumed.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true))); ReadEndElement(); return o;
        }

        /// <summary>
        /// Reads an Extension element whose children are kept as raw XmlElement nodes rather than
        /// mapped to typed fields.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkProtocolExtension Read3_NetworkProtocolExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable)
            {
                isNull = ReadNull();
            }
            if (((checkType) && (!(xsiType == null))))
            {
                if (((((object)xsiType.Name != (object)id11_NetworkProtocolExtension)
                            || ((object)xsiType.Namespace != (object)id6_Item))))
                {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull)
            {
                return null;
            }
            Ion.Services.Web.OnVif.Common.NetworkProtocolExtension o;
            o = new Ion.Services.Web.OnVif.Common.NetworkProtocolExtension();
            System.Xml.XmlElement[] a_2 = default(System.Xml.XmlElement[]);
            int ca_2 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes on the extension element are reported as unknown and not kept.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing Extension yields an object whose Any comes from the empty buffer.
            if ((Reader.IsEmptyElement))
            {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) && ((int)Reader.NodeType != 0)))
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // Every child element, whatever its name or namespace, is read whole by
                    // ReadXmlNode and appended to the buffer.
                    a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement)))); a_2[ca_2++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else
                {
                    // Non-element content such as text is passed to the unknown-node handling
                    // instead of being stored.
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps element text to the enum by exact, case-sensitive match: RTSP gives
        /// NetworkProtocolType.RTSP, while rtsp or an empty value throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.NetworkProtocolType Read1_NetworkProtocolType(string s)
        {
            switch (s)
            {
                case ("HTTP"):
                    return Ion.Services.Web.OnVif.Common.NetworkProtocolType.HTTP;
                case ("HTTPS"):
                    return Ion.Services.Web.OnVif.Common.NetworkProtocolType.HTTPS;
                case ("RTSP"):
                    return Ion.Services.Web.OnVif.Common.NetworkProtocolType.RTSP;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.NetworkProtocolType));
            }
        }

        public XmlSerializationReaderGetNetworkProtocolsResponse()
        {
        }
    }

    /// <summary>
    /// Supplies the reader and writer that the base XmlSerializer creates before it calls
    /// Deserialize or Serialize.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetNetworkProtocolsResponse();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetNetworkProtocolsResponse();
        }
    }

    /// <summary>
    /// Binds the GetNetworkProtocolsResponse root element to the reader and writer from
    /// XmlSerializer1.
    /// </summary>
    public sealed class GetNetworkProtocolsResponseSerializer : XmlSerializer1
    {
        /// <summary>
        /// Reports true only when the reader is at a start element with this name and namespace;
        /// IsStartElement moves past non-content nodes before checking.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"GetNetworkProtocolsResponse", @"http://www.onvif.org/ver10/device/wsdl");
        }

        /// <summary>
        /// The cast assumes the writer came from CreateWriter above; any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetNetworkProtocolsResponse)writer).Write6_GetNetworkProtocolsResponse(objectToSerialize);
        }

        /// <summary>
        /// Casts to the reader type returned by CreateReader and starts at the root check in Read6.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetNetworkProtocolsResponse)reader).Read6_GetNetworkProtocolsResponse();
        }
    }

    /// <summary>
    /// Lets the XmlSerializer look up this reader, writer and serializer by type instead of
    /// building new ones.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private global::System.Collections.Hashtable readMethods;
        private global::System.Collections.Hashtable writeMethods;
        private global::System.Collections.Hashtable typedSerializers;

        /// <summary>
        /// Each get returns a new reader, so callers do not share reader state.
        /// </summary>
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderGetNetworkProtocolsResponse(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterGetNetworkProtocolsResponse(); } }

        /// <summary>
        /// Maps the type key to the name of the read method; the table is built on first use and
        /// then cached.
        /// </summary>
        public override global::System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Read6_GetNetworkProtocolsResponse";
                    // The second null test keeps a table that was stored while this one was being
                    // built, so readers of the property see a single instance once set.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        /// <summary>
        /// Same lazy pattern as ReadMethods, mapping the same key to the write method name.
        /// </summary>
        public override global::System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse:http://www.onvif.org/ver10/device/wsdl::False:"] = @"Write6_GetNetworkProtocolsResponse";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        /// <summary>
        /// Maps the same key to a serializer instance built once with the table.
        /// </summary>
        public override global::System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    global::System.Collections.Hashtable _tmp = new global::System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse:http://www.onvif.org/ver10/device/wsdl::False:", new GetNetworkProtocolsResponseSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only GetNetworkProtocolsResponse is handled; any other type, including derived ones,
        /// returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse)) return true;
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call for the supported type and null for any other,
        /// matching CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.Device.GetNetworkProtocolsResponse)) return new GetNetworkProtocolsResponseSerializer();
            return null;
        }
    }

}
