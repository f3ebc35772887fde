/*
 * Reads and writes the SetRelayOutputSettings request, the root of a RelayOutput,
 * RelayOutputSettings, Mode, DelayTime and IdleState tree, for XmlSerializer.
 * XmlSerializationReaderSetRelayOutputSettings parses top-down: Read83 checks the root, Read82,
 * Read81 and Read80 each read one level, and Read78 and Read79 turn text into enum values. Element
 * names are compared by reference against strings that InitIDs adds to the reader's NameTable, so
 * InitIDs must run before any Read method. XmlSerializer1 pairs this reader with its writer,
 * SetRelayOutputSettingsSerializer dispatches to the entry methods, and XmlSerializerContract
 * exposes all of this under a single type key.
 */
namespace Ion.Services.Web.OnVif.DeviceIO.Serializers.SetRelayOutputSettings
{
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    using Ion.Services.Web.OnVif.DeviceIO;
    using Ion.Services.Web.OnVif.Common;

    public class XmlSerializationReaderSetRelayOutputSettings : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Names and namespaces stored as NameTable entries so that later checks can compare
        /// references instead of string contents. They are all null until InitIDs fills them.
        /// </summary>
        string id11_IdleState;
        string id2_Item;
        string id1_SetRelayOutputSettings;
        string id6_token;
        string id3_Item;
        string id7_Properties;
        string id10_DelayTime;
        string id4_RelayOutput;
        string id5_Item;
        string id8_RelayOutputSettings;
        string id9_Mode;

        /// <summary>
        /// Entry point for deserialization. It returns the parsed SetRelayOutputSettings, or null
        /// when the reader is not positioned on an element.
        /// </summary>
        public object Read83_SetRelayOutputSettings()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Reference equality works only because the reader returns names from the same
                // NameTable where InitIDs added these strings; strings built any other way would
                // never match.
                if (((object)Reader.LocalName == (object)id1_SetRelayOutputSettings) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read82_SetRelayOutputSettings(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // A node that is not an element, such as the end of input, is passed to
                // UnknownNode and the method returns null. A wrongly named element throws instead.
                UnknownNode(null, @"http://www.onvif.org/ver10/deviceIO/wsdl:SetRelayOutputSettings");
            }
            return (object)o;
        }

        /// <summary>
        /// Reads the root element's contents. Its only known child is RelayOutput in the deviceIO
        /// namespace, and every other node is sent to UnknownNode rather than kept.
        /// </summary>
        Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings Read82_SetRelayOutputSettings(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            // A nil marker is only checked when isNullable is true. Otherwise it is ignored and a
            // normal object is built.
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if (((object)xsiType.Name != (object)id3_Item) || ((object)xsiType.Namespace != (object)id2_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings o;
            o = new Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings();
            // Each slot records that a known child has already been read, so a second RelayOutput
            // is sent to UnknownNode and does not overwrite the first.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                // Namespace declarations are skipped silently. Any other attribute on the root is
                // reported through UnknownNode and not stored.
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // For an empty element there is no end tag to read, so the method skips it and returns
            // an object whose RelayOutput is still null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            // CheckReaderCount uses these counters to stop the loop if one pass fails to move the
            // reader forward.
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_RelayOutput) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.RelayOutput = Read81_RelayOutput(false, false);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/deviceIO/wsdl:RelayOutput");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/deviceIO/wsdl:RelayOutput");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RelayOutput. The token attribute goes to its own field, while unknown attributes
        /// and unknown child elements are collected into AnyAttr and Any instead of being dropped.
        /// </summary>
        RelayOutput Read81_RelayOutput(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if (((object)xsiType.Name != (object)id4_RelayOutput) || ((object)xsiType.Namespace != (object)id5_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            RelayOutput o;
            o = new RelayOutput();
            // These are growable buffers with running counts. EnsureArrayIndex enlarges a buffer
            // as items are added, and ShrinkArray trims it to the count before it is stored.
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                // The token attribute is matched by local name and the id3_Item namespace. A
                // second token attribute fails the paramsRead check and is kept in AnyAttr
                // instead.
                if (!paramsRead[0] && ((object)Reader.LocalName == (object)id6_token) && ((object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.token = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    // The attribute is read as a DOM node so that it keeps its name, namespace and
                    // value when it is written back out.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute)); a_3[ca_3++] = attr;
                }
            }
            // Any and AnyAttr are assigned from the buffers after the attributes are read, and
            // again on each return path below, so each exit stores the latest collected arrays.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // An empty RelayOutput has no Properties, and its Any comes only from what was
            // collected so far, which is no elements.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Only the first Properties element in the schema namespace is read as
                    // settings. A repeat, or any other element, is stored whole in Any.
                    if (!paramsRead[1] && ((object)Reader.LocalName == (object)id7_Properties) && ((object)Reader.NamespaceURI == (object)id5_Item))
                    {
                        o.Properties = Read80_RelayOutputSettings(false, false);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        // ReadXmlNode consumes the entire unknown element, including its children,
                        // so the loop moves on to the next sibling.
                        a_2 = (System.Xml.XmlElement[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement)); a_2[ca_2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Properties");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            // The buffers are trimmed before ReadEndElement, so the stored arrays reflect every
            // child seen inside this element.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads RelayOutputSettings, which has three optional children in the schema namespace and
        /// may list them in any order. Each child is accepted once, and attributes other than
        /// namespace declarations are reported but not stored.
        /// </summary>
        RelayOutputSettings Read80_RelayOutputSettings(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if (((object)xsiType.Name != (object)id8_RelayOutputSettings) || ((object)xsiType.Namespace != (object)id5_Item))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            RelayOutputSettings o;
            o = new RelayOutputSettings();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations14 = 0;
            int readerCount14 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id9_Mode) && ((object)Reader.NamespaceURI == (object)id5_Item))
                    {
                        // Mode text must exactly match a RelayMode name; any other text throws.
                        o.Mode = Read78_RelayMode(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id10_DelayTime) && ((object)Reader.NamespaceURI == (object)id5_Item))
                    {
                        // DelayTime is kept as text with surrounding whitespace collapsed and is
                        // not parsed, so "  PT5S  " is stored as "PT5S".
                        o.DelayTime = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id11_IdleState) && ((object)Reader.NamespaceURI == (object)id5_Item))
                    {
                        // IdleState is matched case-sensitively: "closed" is accepted, but
                        // "Closed" throws through Read79.
                        o.IdleState = Read79_RelayIdleState(Reader.ReadElementString());
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Repeated or unrecognized children, as well as text nodes, are sent to
                        // UnknownNode with the list of expected names and are not stored.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:DelayTime, http://www.onvif.org/ver10/schema:IdleState");
                    }
                }
                else
                {
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Mode, http://www.onvif.org/ver10/schema:DelayTime, http://www.onvif.org/ver10/schema:IdleState");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Converts IdleState text into its enum value. Only the exact lowercase strings "closed"
        /// and "open" are accepted.
        /// </summary>
        RelayIdleState Read79_RelayIdleState(string s)
        {
            switch (s)
            {
                case @"closed": return RelayIdleState.closed;
                case @"open": return RelayIdleState.open;
                default: throw CreateUnknownConstantException(s, typeof(RelayIdleState));
            }
        }

        /// <summary>
        /// Converts Mode text into its enum value. Only the exact strings "Monostable" and
        /// "Bistable" are accepted.
        /// </summary>
        RelayMode Read78_RelayMode(string s)
        {
            switch (s)
            {
                case @"Monostable": return RelayMode.Monostable;
                case @"Bistable": return RelayMode.Bistable;
                default: throw CreateUnknownConstantException(s, typeof(RelayMode));
            }
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Adds each name and namespace to the reader's NameTable and keeps the returned instance,
        /// which the reference comparisons in the Read methods depend on. id3_Item is used as both
        /// a type name and an attribute namespace.
        /// </summary>
        protected override void InitIDs()
        {
            id11_IdleState = Reader.NameTable.Add(@"IdleState");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/deviceIO/wsdl");
            id1_SetRelayOutputSettings = Reader.NameTable.Add(@"SetRelayOutputSettings");
            id6_token = Reader.NameTable.Add(@"token");
            id3_Item = Reader.NameTable.Add(@"");
            id7_Properties = Reader.NameTable.Add(@"Properties");
            id10_DelayTime = Reader.NameTable.Add(@"DelayTime");
            id4_RelayOutput = Reader.NameTable.Add(@"RelayOutput");
            id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id8_RelayOutputSettings = Reader.NameTable.Add(@"RelayOutputSettings");
            id9_Mode = Reader.NameTable.Add(@"Mode");
        }
    }

    /// <summary>
    /// Base serializer that gives every subclass the same reader and writer, so each subclass only
    /// chooses which entry method to call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetRelayOutputSettings();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetRelayOutputSettings();
        }
    }

    public sealed class SetRelayOutputSettingsSerializer : XmlSerializer1
    {

        /// <summary>
        /// Checks the current start tag only, by name and namespace, without reading any of the
        /// content.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement(@"SetRelayOutputSettings", @"http://www.onvif.org/ver10/deviceIO/wsdl");
        }

        /// <summary>
        /// The writer is cast to its concrete type, so this only works with the writer created by
        /// CreateWriter.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetRelayOutputSettings)writer).Write83_SetRelayOutputSettings(objectToSerialize);
        }

        /// <summary>
        /// Returns null when the input is not positioned on an element, as Read83 does.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetRelayOutputSettings)reader).Read83_SetRelayOutputSettings();
        }
    }

    /// <summary>
    /// Registers this reader, writer and serializer with XmlSerializer under the single key for
    /// SetRelayOutputSettings. Reader and Writer return a new instance on every call.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        private System.Collections.Hashtable readMethods = null;
        private System.Collections.Hashtable writeMethods = null;
        private System.Collections.Hashtable typedSerializers = null;

        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get { return new XmlSerializationReaderSetRelayOutputSettings(); }
        }
        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get { return new XmlSerializationWriterSetRelayOutputSettings(); }
        }
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key joins the type name, namespace and flags, and the value names the
                    // entry method that handles that key.
                    _tmp["Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings:http://www.onvif.org/ver10/deviceIO/wsdl::False:"] = @"Read83_SetRelayOutputSettings";
                    // The table is built only once. The field is set only if it is still null, so
                    // later calls return the cached table.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp["Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings:http://www.onvif.org/ver10/deviceIO/wsdl::False:"] = @"Write83_SetRelayOutputSettings";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // This uses Add, while the other getters use indexer assignment. Because a new
                    // table is built each time, the key is never a duplicate.
                    _tmp.Add(@"Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings:http://www.onvif.org/ver10/deviceIO/wsdl::False:", new SetRelayOutputSettingsSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// True only for SetRelayOutputSettings itself, not for subclasses of it.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings)) return true;
            return false;
        }
        /// <summary>
        /// Returns a new serializer on every call, or null for any other type, which matches
        /// CanSerialize.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            if (type == typeof(Ion.Services.Web.OnVif.DeviceIO.SetRelayOutputSettings)) return new SetRelayOutputSettingsSerializer();
            return null;
        }
    }
}
