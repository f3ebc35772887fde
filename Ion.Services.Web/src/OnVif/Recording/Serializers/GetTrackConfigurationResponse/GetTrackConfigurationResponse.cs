/*
 * Serializes and deserializes the ONVIF recording-service GetTrackConfigurationResponse message,
 * whose single TrackConfiguration child belongs to the common schema types.
 * GetTrackConfigurationResponseSerializer routes the base XmlSerializer calls to the reader and
 * writer supplied by XmlSerializer1. XmlSerializerContract exposes the same reader, writer and
 * serializer through lookup tables keyed by one type-and-namespace string. The reader descends
 * from the response into TrackConfiguration and then into its TrackType and Description children,
 * and keeps unrecognized attributes and elements as raw XML; names are matched against strings
 * interned in advance by InitIDs.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;

namespace Ion.Services.Web.OnVif.Recording.Serializers.GetTrackConfigurationResponse
{
    /// <summary>
    /// Factory pair used by the base XmlSerializer; a new reader or writer is created for each
    /// serialize or deserialize call.
    /// </summary>
    public abstract class XmlSerializer1 : XmlSerializer
    {
        protected override XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetTrackConfigurationResponse();
        }
        protected override XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetTrackConfigurationResponse();
        }
    }

    public sealed class GetTrackConfigurationResponseSerializer : XmlSerializer1
    {
        public override Boolean CanDeserialize(XmlReader xmlReader)
        {
            // True only for a start element with this local name in the recording WSDL namespace,
            // whatever prefix it uses.
            return xmlReader.IsStartElement("GetTrackConfigurationResponse", @"http://www.onvif.org/ver10/recording/wsdl");
        }
        /// <summary>
        /// The cast relies on the writer coming from CreateWriter above; any other writer type
        /// throws an InvalidCastException.
        /// </summary>
        protected override void Serialize(Object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetTrackConfigurationResponse)writer).Write5_GetTrackConfigurationResponse(objectToSerialize);
        }
        protected override Object Deserialize(XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetTrackConfigurationResponse)reader).Read5_GetTrackConfigurationResponse();
        }
    }

    /// <summary>
    /// Maps the response type to its serializer and to the names of the reader's and writer's entry
    /// methods; every table uses the same single key, and GetTrackConfigurationResponse is the only
    /// type supported.
    /// </summary>
    public class XmlSerializerContract : XmlSerializerImplementation
    {
        private System.Collections.Hashtable readMethods;
        private System.Collections.Hashtable writeMethods;
        private System.Collections.Hashtable typedSerializers;

        /// <summary>
        /// Each access returns a fresh instance, so no reader or writer is shared between callers.
        /// </summary>
        public override XmlSerializationReader Reader => new XmlSerializationReaderGetTrackConfigurationResponse();
        public override XmlSerializationWriter Writer => new XmlSerializationWriterGetTrackConfigurationResponse();
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // Built lazily: the table is filled in a local first and published only if the
                // field is still null, so a caller never sees a half-filled table; at worst two
                // identical tables are built.
                if (readMethods == null)
                {
                    var _tmp = new System.Collections.Hashtable();
                    // The value names the reader method that handles the type described by the
                    // key.
                    _tmp[@"Ion.Services.Web.OnVif.Recording.GetTrackConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = @"Read5_GetTrackConfigurationResponse";
                    if ((readMethods == null))
                    {
                        readMethods = _tmp;
                    }
                }
                return readMethods;
            }
        }
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                if ((writeMethods == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Web.OnVif.Recording.GetTrackConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:"] = @"Write5_GetTrackConfigurationResponse";
                    if ((writeMethods == null))
                    {
                        writeMethods = _tmp;
                    }
                }
                return writeMethods;
            }
        }
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if ((typedSerializers == null))
                {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add throws on a duplicate key, but the table is new at this point, so its
                    // one key cannot collide.
                    _tmp.Add(@"Ion.Services.Web.OnVif.Recording.GetTrackConfigurationResponse:http://www.onvif.org/ver10/recording/wsdl::False:", new GetTrackConfigurationResponseSerializer());
                    if ((typedSerializers == null))
                    {
                        typedSerializers = _tmp;
                    }
                }
                return typedSerializers;
            }
        }
        /// <summary>
        /// Matches the exact type only, so a class derived from the response returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type)
        {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.GetTrackConfigurationResponse)))
                return true;
            return false;
        }

        /// <summary>
        /// Returns a new serializer on each call, and null for any type that CanSerialize rejects.
        /// </summary>
        public override XmlSerializer GetSerializer(System.Type type)
        {
            if ((type == typeof(Ion.Services.Web.OnVif.Recording.GetTrackConfigurationResponse)))
                return new GetTrackConfigurationResponseSerializer();
            return null;
        }
    }

    public class XmlSerializationReaderGetTrackConfigurationResponse : XmlSerializationReader
    {
        /// <summary>
        /// id2_Item is the recording WSDL namespace, id5_Item the common schema namespace, and
        /// id3_Item the empty string expected as the response's xsi:type name.
        /// </summary>
        private String id2_Item;
        private String id7_Description;
        private String id5_Item;
        private String id6_TrackType;
        private String id4_TrackConfiguration;
        private String id3_Item;
        private String id1_GetTrackConfigurationResponse;

        /// <summary>
        /// Entry point: moves to the first content node and accepts only the response element in
        /// the recording namespace.
        /// </summary>
        public Object Read5_GetTrackConfigurationResponse()
        {
            Object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                if (((Reader.LocalName == id1_GetTrackConfigurationResponse) && (Reader.NamespaceURI == id2_Item)))
                {
                    o = Read4_GetTrackConfigurationResponse(false, true);
                }
                else
                {
                    // Any other root element throws; non-element content is reported instead and
                    // leaves the result null.
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://www.onvif.org/ver10/recording/wsdl:GetTrackConfigurationResponse");
            }
            return o;
        }

        /// <summary>
        /// Reads the response element: xmlns attributes are skipped, other attributes go to
        /// UnknownNode, and only the first TrackConfiguration child in the recording namespace is
        /// parsed.
        /// </summary>
        global::Ion.Services.Web.OnVif.Recording.GetTrackConfigurationResponse Read4_GetTrackConfigurationResponse(Boolean isNullable, Boolean checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            Boolean isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if (((xsiType.Name != id3_Item) || (xsiType.Namespace != id2_Item)))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Recording.GetTrackConfigurationResponse o;
            o = new global::Ion.Services.Web.OnVif.Recording.GetTrackConfigurationResponse();
            Boolean[] paramsRead = new Boolean[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!paramsRead[0] && (IsXmlnsAttribute(Reader.Name)))
                {
                    continue;
                }
                else
                {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            // A self-closing response yields an object whose TrackConfiguration stays null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((Reader.LocalName == id4_TrackConfiguration) && (Reader.NamespaceURI == id2_Item)))
                    {
                        o.TrackConfiguration = Read3_TrackConfiguration(false, true);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        // A second TrackConfiguration, or one in another namespace, is passed to
                        // UnknownNode rather than replacing the first.
                        UnknownNode(o, @"http://www.onvif.org/ver10/recording/wsdl:TrackConfiguration");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver10/recording/wsdl:TrackConfiguration");
                }
                Reader.MoveToContent();
                // Passes the loop counters on each pass so the base reader can detect a pass that
                // made no progress.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// The element itself sits in the recording namespace, but an xsi:type, if present, must
        /// name TrackConfiguration in the common schema namespace (id5_Item), or the read throws.
        /// </summary>
        TrackConfiguration Read3_TrackConfiguration(Boolean isNullable, Boolean checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            Boolean isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if (((xsiType.Name != id4_TrackConfiguration) || (xsiType.Namespace != id5_Item)))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Common.TrackConfiguration o;
            o = new global::Ion.Services.Web.OnVif.Common.TrackConfiguration();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            // Only slot 0 (TrackType) and slot 1 (Description) are used.
            Boolean[] paramsRead = new Boolean[4];
            while (Reader.MoveToNextAttribute())
            {
                // TrackConfiguration has no known attributes, so every attribute that is not a
                // namespace declaration becomes an XmlAttribute in AnyAttr.
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute));
                    a_3[ca_3++] = attr;
                    continue;
                }
            }
            // Properties are set here and again on each exit path from the same buffers; at this
            // point Any is still null because no child has been read yet.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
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
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    // Children are matched in the common schema namespace: the first TrackType and
                    // the first Description fill their properties, and anything else, including a
                    // repeated TrackType, is kept as raw XML in Any.
                    if (!paramsRead[0] && ((Reader.LocalName == id6_TrackType) && (Reader.NamespaceURI == id5_Item)))
                    {
                        // ReadElementString takes the element's text and moves past it; the text
                        // is then mapped to an enum value, and an unknown name aborts the read.
                        o.TrackType = Read1_TrackType(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else
                    {
                        if (!paramsRead[1] && ((Reader.LocalName == id7_Description) && (Reader.NamespaceURI == id5_Item)))
                        {
                            o.Description = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else
                        {
                            a_2 = (System.Xml.XmlElement[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement));
                            a_2[ca_2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                        }
                    }
                }
                else
                {
                    // Text and other non-element nodes go to UnknownNode, which is given the two
                    // expected element names.
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:TrackType, http://www.onvif.org/ver10/schema:Description");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps text to TrackType by exact, case-sensitive match: "Audio" gives TrackType.Audio,
        /// while "audio" or " Audio" throws from CreateUnknownConstantException.
        /// </summary>
        global::Ion.Services.Web.OnVif.Common.TrackType Read1_TrackType(String s)
        {
            switch (s)
            {
                case @"Video": return global::Ion.Services.Web.OnVif.Common.TrackType.Video;
                case @"Audio": return global::Ion.Services.Web.OnVif.Common.TrackType.Audio;
                case @"Metadata": return global::Ion.Services.Web.OnVif.Common.TrackType.Metadata;
                case @"Extended": return global::Ion.Services.Web.OnVif.Common.TrackType.Extended;
                default: throw CreateUnknownConstantException(s, typeof(global::Ion.Services.Web.OnVif.Common.TrackType));
            }
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Interns the names and namespaces that the Read methods compare against; the fields stay
        /// null until this runs, so it must come before any Read call.
        /// </summary>
        protected override void InitIDs()
        {
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/recording/wsdl");
            id7_Description = Reader.NameTable.Add(@"Description");
            id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id6_TrackType = Reader.NameTable.Add(@"TrackType");
            id4_TrackConfiguration = Reader.NameTable.Add(@"TrackConfiguration");
            id3_Item = Reader.NameTable.Add(@"");
            id1_GetTrackConfigurationResponse = Reader.NameTable.Add(@"GetTrackConfigurationResponse");
        }
    }
}
