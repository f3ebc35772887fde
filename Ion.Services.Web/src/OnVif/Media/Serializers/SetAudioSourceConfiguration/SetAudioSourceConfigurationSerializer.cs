/*
 * Reads and writes the ONVIF SetAudioSourceConfiguration request as XML in the media WSDL
 * namespace. The request body is a Configuration element, holding an audio source configuration in
 * the ONVIF schema namespace, plus a ForcePersistence flag. The writer emits token, Name, UseCount
 * and SourceToken, followed by any extra XML. The reader walks the same shape: it matches names by
 * reference against strings interned in InitIDs and collects unrecognised attributes and elements
 * into AnyAttr and Any. XmlSerializer1 supplies the reader and writer instances,
 * SetAudioSourceConfigurationSerializer routes Serialize and Deserialize to their top-level
 * methods, and XmlSerializerContract maps the request type to that serializer.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using Ion.Services.Web.OnVif.Media.Serializers.SetAudioSourceConfiguration;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Media;

namespace Ion.Services.Web.OnVif.Media.Serializers.SetAudioSourceConfiguration
{
    public class XmlSerializationWriterSetAudioSourceConfiguration : System.Xml.Serialization.XmlSerializationWriter
    {
        public void Write76_SetAudioSourceConfiguration(object o)
        {
            WriteStartDocument();
            // A null request produces an empty SetAudioSourceConfiguration root element instead of
            // no output.
            if (o == null)
            {
                WriteEmptyTag(@"SetAudioSourceConfiguration", @"http://www.onvif.org/ver10/media/wsdl");
                return;
            }
            TopLevelElement();
            Write75_SetAudioSourceConfiguration(@"SetAudioSourceConfiguration", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration)o), false, false);
        }

        void Write75_SetAudioSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // An exact type match is required here unless an xsi:type is to be written, so a
            // subclass instance throws.
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration)) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/media/wsdl");
            // A null Configuration is skipped without writing any element, because isNullable is
            // false.
            Write74_AudioSourceConfiguration(@"Configuration", @"http://www.onvif.org/ver10/media/wsdl", ((global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)o.@Configuration), false, false);
            WriteElementStringRaw(@"ForcePersistence", @"http://www.onvif.org/ver10/media/wsdl", System.Xml.XmlConvert.ToString((global::System.Boolean)((global::System.Boolean)o.@ForcePersistence)));
            WriteEndElement(o);
        }

        void Write74_AudioSourceConfiguration(string n, string ns, global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType)
            {
                System.Type t = o.GetType();
                if (t != typeof(global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration)) throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o);
            if (needType) WriteXsiType(@"AudioSourceConfiguration", @"http://www.onvif.org/ver10/schema");
            WriteAttribute(@"token", @"", ((global::System.String)o.@token));
            // Extra attributes are written right after token and before Name, while the start tag
            // is still open.
            System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.@AnyAttr;
            if (a != null)
            {
                for (int ia = 0; ia < a.Length; ia++)
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)a[ia]; WriteXmlAttribute(attr, o);
                }
            }
            WriteElementString(@"Name", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@Name));
            // UseCount is written raw in invariant form; for example 42 becomes "42".
            WriteElementStringRaw(@"UseCount", @"http://www.onvif.org/ver10/schema", System.Xml.XmlConvert.ToString((global::System.Int32)((global::System.Int32)o.@UseCount)));
            WriteElementString(@"SourceToken", @"http://www.onvif.org/ver10/schema", ((global::System.String)o.@SourceToken));
            // Extra elements follow SourceToken in array order, so a later read places them after
            // the named children.
            System.Xml.XmlElement[] any408 = (System.Xml.XmlElement[])o.@Any;
            if (any408 != null)
            {
                for (int ia = 0; ia < any408.Length; ia++)
                {
                    if ((object)any408[ia] is System.Xml.XmlNode || any408[ia] == null)
                    {
                        System.Xml.XmlNode node = (System.Xml.XmlNode)any408[ia];
                        WriteElementLiteral(node, @"", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(any408[ia]);
                    }
                }
            }
            WriteEndElement(o);
        }

        protected override void InitCallbacks()
        {
        }
    }

    /// <summary>
    /// Rebuilds a SetAudioSourceConfiguration from XML positioned at its root element. Names are
    /// compared by object identity. That works only because InitIDs adds every expected name to the
    /// reader's NameTable and the reader hands back those same atomized strings.
    /// </summary>
    public class XmlSerializationReaderSetAudioSourceConfiguration : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Each of these fields holds a name-table string that InitIDs sets before any read method
        /// uses it.
        /// </summary>
        string id2_Item;
        string id4_Configuration;
        string id10_UseCount;
        string id11_SourceToken;
        string id6_AudioSourceConfiguration;
        string id8_token;
        string id3_Item;
        string id9_Name;
        string id7_Item;
        string id5_ForcePersistence;
        string id1_SetAudioSourceConfiguration;

        public object Read76_SetAudioSourceConfiguration()
        {
            object o = null;
            // MoveToContent skips whitespace, comments and the XML declaration, so the check below
            // sees the first element.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Both the local name and the namespace must match; an element with the same name
                // in another namespace throws instead of being read.
                if (((object)Reader.LocalName == (object)id1_SetAudioSourceConfiguration && (object)Reader.NamespaceURI == (object)id2_Item))
                {
                    o = Read75_SetAudioSourceConfiguration(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // Non-element content is passed to UnknownNode, and the method then returns null.
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:SetAudioSourceConfiguration");
            }
            return (object)o;
        }

        global::Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration Read75_SetAudioSourceConfiguration(bool isNullable, bool checkType)
        {
            // When checkType is false, as it is when called from Read76, no xsi:type is consulted.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item)) { }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            // A nil element yields null only after the xsi:type check has passed.
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration();
            // There is one flag per child: Configuration at 0 and ForcePersistence at 1. Each
            // child is therefore accepted only once, and a second Configuration falls through to
            // UnknownNode.
            bool[] paramsRead = new bool[2];
            // Any attribute on the request element other than a namespace declaration is passed to
            // UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // An empty element such as <SetAudioSourceConfiguration/> returns the new object with
            // whatever values its constructor set.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Children may come in any order; the loop ends at the parent's end tag or at the end
            // of input.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!(paramsRead[0]) && ((object)Reader.LocalName == (object)id4_Configuration && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.@Configuration = Read74_AudioSourceConfiguration(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!(paramsRead[1]) && ((object)Reader.LocalName == (object)id5_ForcePersistence && (object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // XmlConvert.ToBoolean accepts "true", "false", "1" and "0". For example,
                        // "1" sets ForcePersistence to true, while other text throws a
                        // FormatException.
                        o.@ForcePersistence = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode(o, @"http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media/wsdl:ForcePersistence");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver10/media/wsdl:Configuration, http://www.onvif.org/ver10/media/wsdl:ForcePersistence");
                }
                Reader.MoveToContent();
                // CheckReaderCount compares the reader's progress with the count taken before the
                // loop, guarding against a loop that stops advancing.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the parent's end tag so the caller's reader sits on the following node.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one AudioSourceConfiguration element: the token attribute, then the Name, UseCount
        /// and SourceToken children, and keeps everything else as raw XML.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration Read74_AudioSourceConfiguration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id6_AudioSourceConfiguration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id7_Item)) { }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Common.AudioSourceConfiguration();
            // a_0 and a_7 collect unknown elements and unknown attributes, with ca_0 and ca_7
            // counting the entries. EnsureArrayIndex grows each buffer as needed, and ShrinkArray
            // trims it to the count.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_7 = null;
            int ca_7 = 0;
            // Flags 0, 1 and 3 track Name, UseCount and SourceToken; flag 2 tracks the token
            // attribute.
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute())
            {
                // Only the first token attribute in the matching namespace is taken; any later one
                // falls to the extra-attribute branch.
                if (!paramsRead[2] && ((object)Reader.LocalName == (object)id8_token && (object)Reader.NamespaceURI == (object)id3_Item))
                {
                    o.@token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (IsXmlnsAttribute(Reader.Name))
                {
                }
                else
                {
                    // Document.ReadNode copies the current attribute into an XmlAttribute, so its
                    // name, namespace and value are kept in AnyAttr.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_7 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_7, ca_7, typeof(System.Xml.XmlAttribute)); a_7[ca_7++] = (System.Xml.XmlAttribute)attr;
                }
            }
            // Any and AnyAttr are set both before the empty-element return and after the loop, so
            // every exit leaves them reflecting what was collected.
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For an empty element only attributes can have been read, so Name, UseCount and
            // SourceToken keep their constructor values.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!(paramsRead[0]) && ((object)Reader.LocalName == (object)id9_Name && (object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        o.@Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!(paramsRead[1]) && ((object)Reader.LocalName == (object)id10_UseCount && (object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        // XmlConvert.ToInt32 parses invariant text, so "7" sets UseCount to 7;
                        // non-numeric or out-of-range text throws.
                        o.@UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!(paramsRead[3]) && ((object)Reader.LocalName == (object)id11_SourceToken && (object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        o.@SourceToken = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else
                    {
                        // Any other element is read whole into the Any buffer rather than
                        // rejected, including a repeated Name or a child from another namespace.
                        // For example, a second Name becomes Any[0] when no other extra element
                        // came before it.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement)); a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Text or other non-element content between children is passed to UnknownNode.
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:SourceToken");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // This final assignment also includes the extra elements gathered inside the loop.
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Interns every expected name and namespace in the reader's NameTable and stores the
        /// returned instances. The reference comparisons in the read methods depend on this running
        /// before any read.
        /// </summary>
        protected override void InitIDs()
        {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id4_Configuration = Reader.NameTable.Add(@"Configuration");
            id10_UseCount = Reader.NameTable.Add(@"UseCount");
            id11_SourceToken = Reader.NameTable.Add(@"SourceToken");
            id6_AudioSourceConfiguration = Reader.NameTable.Add(@"AudioSourceConfiguration");
            id8_token = Reader.NameTable.Add(@"token");
            id3_Item = Reader.NameTable.Add(@"");
            id9_Name = Reader.NameTable.Add(@"Name");
            id7_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id5_ForcePersistence = Reader.NameTable.Add(@"ForcePersistence");
            id1_SetAudioSourceConfiguration = Reader.NameTable.Add(@"SetAudioSourceConfiguration");
        }
    }

    /// <summary>
    /// Gives the base XmlSerializer a new reader or writer for this request on each call; the casts
    /// in SetAudioSourceConfigurationSerializer rely on these exact types.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetAudioSourceConfiguration();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetAudioSourceConfiguration();
        }
    }

    public sealed class SetAudioSourceConfigurationSerializer : XmlSerializer1
    {
        /// <summary>
        /// Returns true only when the reader is at, or can move past whitespace to, a start element
        /// named SetAudioSourceConfiguration in the media namespace.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("SetAudioSourceConfiguration", @"http://www.onvif.org/ver10/media/wsdl");
        }

        /// <summary>
        /// The cast succeeds because CreateWriter in XmlSerializer1 returns this writer type.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetAudioSourceConfiguration)writer).Write76_SetAudioSourceConfiguration(objectToSerialize);
        }

        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderSetAudioSourceConfiguration)reader).Read76_SetAudioSourceConfiguration();
        }
    }

    /// <summary>
    /// Tells the XML serialization infrastructure which reader, writer and serializer handle
    /// SetAudioSourceConfiguration; Reader and Writer return a new instance on each get.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderSetAudioSourceConfiguration(); } }

        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterSetAudioSourceConfiguration(); } }

        /// <summary>
        /// The table is built on the first get and kept. It is filled as a local table before being
        /// stored, so the field is assigned only a complete table.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        public override global::System.Collections.Hashtable ReadMethods {
            get {
                if (readMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The key names the type and the media namespace; the value is the name of the
                    // reader's entry method, and WriteMethods uses the same key.
                    _tmp[@"Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Read76_SetAudioSourceConfiguration";
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        private System.Collections.Hashtable writeMethods = null;
        public override global::System.Collections.Hashtable WriteMethods {
            get {
                if (writeMethods == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration:http://www.onvif.org/ver10/media/wsdl::False:"] = @"Write76_SetAudioSourceConfiguration";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        private System.Collections.Hashtable typedSerializers = null;
        public override global::System.Collections.Hashtable TypedSerializers {
            get {
                if (typedSerializers == null) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // A single serializer instance is created here and reused by later gets.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration:http://www.onvif.org/ver10/media/wsdl::False:", new SetAudioSourceConfigurationSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        /// <summary>
        /// Only the exact SetAudioSourceConfiguration type matches; a derived type returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if (type == typeof(global::Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration)) {
                return true;
            }
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Each call returns a new serializer, and any other type gets null.
            if (type == typeof(global::Ion.Services.Web.OnVif.Media.SetAudioSourceConfiguration)) return new SetAudioSourceConfigurationSerializer();
            return null;
        }
    }
}
