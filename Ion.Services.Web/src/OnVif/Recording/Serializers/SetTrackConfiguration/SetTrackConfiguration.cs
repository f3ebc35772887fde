/*
 * Converts the SetTrackConfiguration request to and from XML and wires that conversion into
 * XmlSerializer. On the writing side, Write5 leads to Write4 for the request, Write3 for its
 * TrackConfiguration and Write1 for the TrackType text. On the reading side, Read5 through Read1
 * mirror that path, comparing element names by reference against strings that InitIDs has added to
 * the reader's NameTable. XmlSerializer1 pairs the reader with the writer,
 * SetTrackConfigurationSerializer routes Serialize and Deserialize to the two entry methods, and
 * XmlSerializerContract exposes lookup tables keyed by one type string.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Schema;
using Ion.Services.Web.OnVif.Recording;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Recording.Serializers.SetTrackConfiguration
{
    /// <summary>
    /// This class supports the .NET Framework infrastructure and is not intended to be used directly from your code.
    /// </summary>
    public class XmlSerializationWriterSetTrackConfiguration : System.Xml.Serialization.XmlSerializationWriter
    {
        /// <summary>
        /// A null argument yields an empty SetTrackConfiguration element. Any other object must be
        /// a SetTrackConfiguration, or the cast on the last line throws.
        /// </summary>
        public void Write5_SetTrackConfiguration(object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                WriteEmptyTag("SetTrackConfiguration", "http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            TopLevelElement();
            Write4_SetTrackConfiguration("SetTrackConfiguration", "http://www.onvif.org/ver10/recording/wsdl", ((Ion.Services.Web.OnVif.Recording.SetTrackConfiguration)o), false, false);
        }

        /// <summary>
        /// RecordingToken and TrackToken are written as elements in the recording WSDL namespace.
        /// The TrackConfiguration element also sits in that namespace, but its children are written
        /// in the schema namespace.
        /// </summary>
        void Write4_SetTrackConfiguration(string n, string ns, Ion.Services.Web.OnVif.Recording.SetTrackConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Recording.SetTrackConfiguration))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType(null, @"http://www.onvif.org/ver10/recording/wsdl");
            WriteElementString("RecordingToken", @"http://www.onvif.org/ver10/recording/wsdl", ((string)o.RecordingToken));
            WriteElementString("TrackToken", @"http://www.onvif.org/ver10/recording/wsdl", ((string)o.TrackToken));
            Write3_TrackConfiguration("TrackConfiguration", @"http://www.onvif.org/ver10/recording/wsdl", ((Ion.Services.Web.OnVif.Common.TrackConfiguration)o.TrackConfiguration), false, false);
            WriteEndElement(o);
        }

        void Write3_TrackConfiguration(string n, string ns, Ion.Services.Web.OnVif.Common.TrackConfiguration o, bool isNullable, bool needType)
        {
            if ((object)o == null)
            {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(Ion.Services.Web.OnVif.Common.TrackConfiguration))
            {
                throw CreateUnknownTypeException(o);
            }

            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("TrackConfiguration", @"http://www.onvif.org/ver10/schema");
            System.Xml.XmlAttribute[] a = ((System.Xml.XmlAttribute[])o.AnyAttr);
            if (a != null)
            {
                for (int ia = 0; ia < ((System.Xml.XmlAttribute[])a).Length; ia++)
                {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute[])a)[ia];
                    WriteXmlAttribute(((System.Xml.XmlNode)attr), o);
                }
            }
            // The enum is turned into text before the element is written. An undefined value
            // therefore throws after the TrackConfiguration start tag and attributes are out but
            // before any TrackType element appears.
            WriteElementString("TrackType", @"http://www.onvif.org/ver10/schema", Write1_TrackType(((Ion.Services.Web.OnVif.Common.TrackType)o.TrackType)));
            WriteElementString("Description", @"http://www.onvif.org/ver10/schema", ((string)o.Description));
            System.Xml.XmlElement[] a0 = ((System.Xml.XmlElement[])o.Any);
            if (a0 != null)
            {
                for (int ia0 = 0; ia0 < ((System.Xml.XmlElement[])a0).Length; ia0++)
                {
                    if (((System.Xml.XmlElement[])a0)[ia0] != null || ((System.Xml.XmlElement[])a0)[ia0] == null)
                    {
                        WriteElementLiteral(((System.Xml.XmlNode)((System.Xml.XmlElement[])a0)[ia0]), "", null, false, true);
                    }
                    else
                    {
                        throw CreateInvalidAnyTypeException(((System.Xml.XmlElement[])a0)[ia0]);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// Maps each of the four TrackType members to text of the same name. Any other numeric
        /// value, for example (TrackType)7, throws an exception that quotes "7", formatted with the
        /// invariant culture, together with the enum's full name.
        /// </summary>
        string Write1_TrackType(Ion.Services.Web.OnVif.Common.TrackType v)
        {
            string s = null;
            switch (v)
            {
                case Ion.Services.Web.OnVif.Common.TrackType.Video: s = @"Video"; break;
                case Ion.Services.Web.OnVif.Common.TrackType.Audio: s = @"Audio"; break;
                case Ion.Services.Web.OnVif.Common.TrackType.Metadata: s = @"Metadata"; break;
                case Ion.Services.Web.OnVif.Common.TrackType.Extended: s = @"Extended"; break;
                default: throw CreateInvalidEnumValueException(((long)v).ToString(System.Globalization.CultureInfo.InvariantCulture), @"Ion.Services.Web.OnVif.Common.TrackType");
            }
            return s;
        }

        protected override void InitCallbacks()
        {
        }
    }

    /// <summary>
    /// This class supports the .NET Framework infrastructure and is not intended to be used directly from your code.
    /// </summary>
    public class XmlSerializationReaderSetTrackConfiguration : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// These fields hold the strings returned by the reader's NameTable in InitIDs. The Read
        /// methods compare them to Reader.LocalName and Reader.NamespaceURI by reference through
        /// the (object) casts, so InitIDs must have run on this reader's name table first.
        /// </summary>
        private string id1_SetTrackConfiguration;
        private string id6_TrackConfiguration;
        private string id7_Item;
        private string id9_Description;
        private string id8_TrackType;
        private string id5_TrackToken;
        private string id3_Item;
        private string id4_RecordingToken;
        private string id2_Item;

        /// <summary>
        /// MoveToContent skips leading whitespace, comments and declarations. The first element
        /// must be SetTrackConfiguration in the recording WSDL namespace, or
        /// CreateUnknownNodeException is thrown. If no element is found, for example at end of
        /// input, the node goes to UnknownNode and the method returns null.
        /// </summary>
        public object Read5_SetTrackConfiguration()
        {
            object o = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                if (((object)Reader.LocalName == (object)id1_SetTrackConfiguration) && ((object)Reader.NamespaceURI == (object)id2_Item))
                {
                    // The root is read as non-nullable with type checking on, so an xsi:type on it
                    // is validated in Read4.
                    o = Read4_SetTrackConfiguration(false, true);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode((object)null, @"http://www.onvif.org/ver10/recording/wsdl:SetTrackConfiguration");
            }
            return (object)o;
        }

        Ion.Services.Web.OnVif.Recording.SetTrackConfiguration Read4_SetTrackConfiguration(bool isNullable, bool checkType)
        {
            // The xsi:type is read only when checkType is set. It is accepted when absent or when
            // it matches id3_Item in the id2_Item namespace; any other qualified name throws.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                { }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            // isNull can only be true when isNullable was passed, which the caller here never
            // does.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Recording.SetTrackConfiguration o;
            o = new Ion.Services.Web.OnVif.Recording.SetTrackConfiguration();
            // There is one flag per known child: [0] RecordingToken, [1] TrackToken, [2]
            // TrackConfiguration. Children may arrive in any order, but each is taken once; a
            // second RecordingToken, for example, falls through to UnknownNode, so the first value
            // wins.
            bool[] paramsRead = new bool[3];
            // This type keeps no wildcard attributes, so every attribute that is not an xmlns
            // declaration is reported to UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // For <SetTrackConfiguration/>, the reader moves past the element and the new object
            // is returned with all three properties at their defaults.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            // The counters are handed to CheckReaderCount at the end of each pass, to catch a loop
            // that stops advancing the reader.
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id4_RecordingToken) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.RecordingToken = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id5_TrackToken) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        o.TrackToken = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id6_TrackConfiguration) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // The nested call also checks the type, so any xsi:type on
                        // TrackConfiguration must name TrackConfiguration in the schema namespace.
                        o.TrackConfiguration = Read3_TrackConfiguration(false, true);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/recording/wsdl:RecordingToken, http://www.onvif.org/ver10/recording/wsdl:TrackToken, http://www.onvif.org/ver10/recording/wsdl:TrackConfiguration");
                    }
                }
                else
                {
                    // Non-element content that MoveToContent does not skip, such as text, is
                    // reported here with the list of expected elements.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/recording/wsdl:RecordingToken, http://www.onvif.org/ver10/recording/wsdl:TrackToken, http://www.onvif.org/ver10/recording/wsdl:TrackConfiguration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // This consumes the closing tag, leaving the reader after this element for the caller.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a TrackConfiguration. Unlike Read4, it keeps unrecognized attributes and child
        /// elements in AnyAttr and Any instead of rejecting them.
        /// </summary>
        Ion.Services.Web.OnVif.Common.TrackConfiguration Read3_TrackConfiguration(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id6_TrackConfiguration && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id7_Item))
                { }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }

            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.TrackConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.TrackConfiguration();
            // a_2 and a_3 are growable buffers for child elements and attributes, with ca_2 and
            // ca_3 as their fill counts. EnsureArrayIndex grows a buffer when the count reaches
            // its length, and ShrinkArray later trims it to the count.
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr;
                    // Document.ReadNode turns the reader's current attribute into a standalone
                    // XmlAttribute, which is kept for AnyAttr.
                    attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute)); a_3[ca_3++] = attr;
                }
            }
            // Both arrays are set as soon as the attributes are read, and set again on each exit
            // path below, so the final values include any child elements collected later.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // An empty element carries only attributes, so the object is returned with TrackType
            // and Description at their defaults.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id8_TrackType) && ((object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        // The element text is matched exactly by Read1_TrackType, so unknown text
                        // throws instead of falling back to a default.
                        o.TrackType = Read1_TrackType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id9_Description) && ((object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        o.Description = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else
                    {
                        // Every other element lands here whatever its name or namespace. That
                        // includes a repeated TrackType or Description once its flag is set. Each
                        // is captured whole by ReadXmlNode into Any in document order; for
                        // example, TrackType, Description and X in that order leave Any holding
                        // only X.
                        a_2 = (System.Xml.XmlElement[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement)); a_2[ca_2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Only non-element nodes, such as stray text, are reported as unknown here.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:TrackType, http://www.onvif.org/ver10/schema:Description");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // The trimmed buffers replace the values set after the attributes were read, before
            // the end tag is consumed.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// The match is exact and case-sensitive, with no trimming, so "video" or " Video" throws
        /// through CreateUnknownConstantException.
        /// </summary>
        Ion.Services.Web.OnVif.Common.TrackType Read1_TrackType(string s)
        {
            switch (s)
            {
                case @"Video": return Ion.Services.Web.OnVif.Common.TrackType.Video;
                case @"Audio": return Ion.Services.Web.OnVif.Common.TrackType.Audio;
                case @"Metadata": return Ion.Services.Web.OnVif.Common.TrackType.Metadata;
                case @"Extended": return Ion.Services.Web.OnVif.Common.TrackType.Extended;
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.TrackType));
            }
        }

        /// <summary>
        /// No callbacks are registered; every type is read by the explicit methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Each Add returns the single shared instance of that string in the reader's NameTable.
        /// Because the reader reports element names from the same table, the Read methods can
        /// compare names by reference. The order of the calls does not matter.
        /// </summary>
        protected override void InitIDs()
        {
            id1_SetTrackConfiguration = Reader.NameTable.Add(@"SetTrackConfiguration");
            id6_TrackConfiguration = Reader.NameTable.Add(@"TrackConfiguration");
            id7_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id9_Description = Reader.NameTable.Add(@"Description");
            id8_TrackType = Reader.NameTable.Add(@"TrackType");
            id5_TrackToken = Reader.NameTable.Add(@"TrackToken");
            id3_Item = Reader.NameTable.Add(@"");
            id4_RecordingToken = Reader.NameTable.Add(@"RecordingToken");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/recording/wsdl");
        }
    }

    /// <summary>
    /// Gives XmlSerializer the paired reader and writer for SetTrackConfiguration, with a new
    /// instance on each call.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderSetTrackConfiguration();
        }
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterSetTrackConfiguration();
        }
    }

    public sealed class SetTrackConfigurationSerializer : XmlSerializer1
    {

        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // IsStartElement first moves to content, so this check can advance the reader past
            // whitespace or comments. It is true only for a SetTrackConfiguration start tag in the
            // recording WSDL namespace.
            return xmlReader.IsStartElement(@"SetTrackConfiguration", @"http://www.onvif.org/ver10/recording/wsdl");
        }

        /// <summary>
        /// The writer must be the type that CreateWriter supplies; any other XmlSerializationWriter
        /// fails at the cast.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterSetTrackConfiguration)writer).Write5_SetTrackConfiguration(objectToSerialize);
        }

        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            // The reader must come from CreateReader for the same reason. The result is null when
            // the input holds no element.
            return ((XmlSerializationReaderSetTrackConfiguration)reader).Read5_SetTrackConfiguration();
        }
    }

    /// <summary>
    /// Exposes the same reader, writer and serializer through lookup tables that all use one key
    /// string for SetTrackConfiguration in the recording WSDL namespace.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation
    {
        public override global::System.Xml.Serialization.XmlSerializationReader Reader { get { return new XmlSerializationReaderSetTrackConfiguration(); } }
        public override global::System.Xml.Serialization.XmlSerializationWriter Writer { get { return new XmlSerializationWriterSetTrackConfiguration(); } }

        /// <summary>
        /// This table is built on first access and reused afterwards. It maps the key to the name
        /// of the reader's entry method.
        /// </summary>
        System.Collections.Hashtable readMethods = null;
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                if (readMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Recording.SetTrackConfiguration:http://www.onvif.org/ver10/recording/wsdl::False:"] = @"Read5_SetTrackConfiguration";
                    // The repeated null test keeps a table that another call assigned in the
                    // meantime, so later callers all receive the same instance.
                    if (readMethods == null) readMethods = _tmp;
                }
                return readMethods;
            }
        }

        System.Collections.Hashtable writeMethods = null;
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if (writeMethods == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // This maps the same key to the writer's entry method, built lazily in the
                    // same way as ReadMethods.
                    _tmp[@"Ion.Services.Web.OnVif.Recording.SetTrackConfiguration:http://www.onvif.org/ver10/recording/wsdl::False:"] = @"Write5_SetTrackConfiguration";
                    if (writeMethods == null) writeMethods = _tmp;
                }
                return writeMethods;
            }
        }

        System.Collections.Hashtable typedSerializers = null;
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if (typedSerializers == null)
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Each built table holds one SetTrackConfigurationSerializer, which is reused
                    // for as long as that table is.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Recording.SetTrackConfiguration:http://www.onvif.org/ver10/recording/wsdl::False:", new SetTrackConfigurationSerializer());
                    if (typedSerializers == null) typedSerializers = _tmp;
                }
                return typedSerializers;
            }
        }

        public override System.Boolean CanSerialize(System.Type type)
        {
            // The match is on the exact type, so a type derived from SetTrackConfiguration returns
            // false.
            if (type == typeof(Ion.Services.Web.OnVif.Recording.SetTrackConfiguration)) return true;
            return false;
        }

        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // A new serializer is created on every call, unlike the one held in TypedSerializers,
            // and null is returned for every other type.
            if (type == typeof(Ion.Services.Web.OnVif.Recording.SetTrackConfiguration)) return new SetTrackConfigurationSerializer();
            return null;
        }

    }
}
