/*
 * Serializes and deserializes the ONVIF recording-service GetServiceCapabilitiesResponse message
 * with XmlSerializer subclasses written out by hand rather than built by reflection.
 * GetServiceCapabilitiesResponseSerializer plugs a writer and a reader into the XmlSerializer
 * pipeline through XmlSerializer1's factory methods. It then casts them back to their concrete
 * types to call each one's entry method. On output, the response element wraps one Capabilities
 * element whose data is carried almost entirely as attributes, and each optional attribute is
 * gated by its Specified flag. On input, the reader mirrors this by matching names against strings
 * that InitIDs interns, and those fields must be filled before any Read method runs.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Ion.Services.Web.OnVif.Recording.Serializers.GetServiceCapabilitiesResponse
{
    /// <summary>
    /// Supplies a new concrete reader and writer for each call; the base XmlSerializer drives them,
    /// and the sealed subclass below knows their entry methods.
    /// </summary>
    public abstract class XmlSerializer1 : XmlSerializer
    {
        protected override XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderGetServiceCapabilitiesResponse();
        }
        protected override XmlSerializationWriter CreateWriter()
        {
            return new XmlSerializationWriterGetServiceCapabilitiesResponse();
        }
    }

    public sealed class GetServiceCapabilitiesResponseSerializer : XmlSerializer1
    {
        /// <summary>
        /// Returns true only when the reader is on, or can move to, a start element with this exact
        /// local name and the recording WSDL namespace URI; the prefix used in the document does
        /// not matter.
        /// </summary>
        public override Boolean CanDeserialize(XmlReader xmlReader)
        {
            return xmlReader.IsStartElement("GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/recording/wsdl");
        }
        /// <summary>
        /// The cast assumes the writer came from CreateWriter above; any other
        /// XmlSerializationWriter fails here with an InvalidCastException.
        /// </summary>
        protected override void Serialize(Object objectToSerialize, XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterGetServiceCapabilitiesResponse)writer).Write4_GetServiceCapabilitiesResponse(objectToSerialize);
        }
        /// <summary>
        /// Same assumption on the reader side: it must be the instance created by CreateReader.
        /// </summary>
        protected override Object Deserialize(XmlSerializationReader reader)
        {
            return ((XmlSerializationReaderGetServiceCapabilitiesResponse)reader).Read4_GetServiceCapabilitiesResponse();
        }
    }

    public class XmlSerializationWriterGetServiceCapabilitiesResponse : XmlSerializationWriter
    {
        /// <summary>
        /// Entry point for writing a whole document: it starts the document, then writes either an
        /// empty response element for null or the full element tree.
        /// </summary>
        public void Write4_GetServiceCapabilitiesResponse(Object o)
        {
            WriteStartDocument();
            if (o == null)
            {
                // A null response still yields a well-formed document holding a single empty
                // GetServiceCapabilitiesResponse element, so the output is never blank.
                WriteEmptyTag(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/recording/wsdl");
                return;
            }
            // Marks the next element as the document root before delegating, and passes isNullable
            // and needType as false so that no xsi:nil or xsi:type is emitted.
            TopLevelElement();
            Write3_GetServiceCapabilitiesResponse(@"GetServiceCapabilitiesResponse", @"http://www.onvif.org/ver10/recording/wsdl", ((global::Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse)o), false, false);
        }

        /// <summary>
        /// Writes the response element and its single Capabilities child; n and ns give the
        /// element's name and namespace.
        /// </summary>
        void Write3_GetServiceCapabilitiesResponse(String n, String ns, global::Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse o, Boolean isNullable, Boolean needType)
        {
            if (o == null)
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            // With needType false, only the exact declared type is accepted; an instance of a
            // derived class throws here instead of being written without its type information.
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType)
                WriteXsiType(null, @"http://www.onvif.org/ver10/recording/wsdl");
            // Capabilities is written with isNullable false, so a null Capabilities property
            // produces no child element at all rather than an xsi:nil element.
            Write2_Capabilities(@"Capabilities", @"http://www.onvif.org/ver10/recording/wsdl", (global::Ion.Services.Web.OnVif.Recording.Capabilities)o.Capabilities, false, false);
            WriteEndElement(o);
        }

        /// <summary>
        /// Writes one Capabilities element whose scalar and list values are all unqualified XML
        /// attributes, followed by any extension attributes and then extension child elements.
        /// </summary>
        void Write2_Capabilities(String n, String ns, global::Ion.Services.Web.OnVif.Recording.Capabilities o, Boolean isNullable, Boolean needType)
        {
            if (o == null)
            {
                if (isNullable)
                    WriteNullTagLiteral(n, ns);
                return;
            }
            if (!needType && o.GetType() != typeof(global::Ion.Services.Web.OnVif.Recording.Capabilities)) throw CreateUnknownTypeException(o);
            WriteStartElement(n, ns, o, false, null);
            if (needType)
                WriteXsiType(@"Capabilities", @"http://www.onvif.org/ver10/recording/wsdl");
            // Each optional attribute appears only when its Specified flag is true: MaxRate 0 with
            // MaxRateSpecified false writes nothing, while the same value with the flag set writes
            // MaxRate="0".
            if (o.DynamicRecordingsSpecified)
            {
                // XmlConvert produces culture-invariant lexical forms, so true is written as
                // "true" and 2.5 as "2.5" whatever the thread culture is.
                WriteAttribute(@"DynamicRecordings", @"", System.Xml.XmlConvert.ToString((System.Boolean)o.@DynamicRecordings));
            }
            if (o.DynamicTracksSpecified)
            {
                WriteAttribute(@"DynamicTracks", @"", System.Xml.XmlConvert.ToString((System.Boolean)o.@DynamicTracks));
            }
            {
                // List-valued attribute: the items are joined with single spaces into one value,
                // so {"a","b"} becomes Encoding="a b", an empty array writes Encoding="", and a
                // null array omits the attribute.
                System.String[] a = (System.String[])o.@Encoding;
                if (a != null)
                {
                    Writer.WriteStartAttribute(null, @"Encoding", @"");
                    for (System.Int32 ia = 0; ia < a.Length; ia++)
                    {
                        System.String ai = a[ia];
                        if (ia != 0)
                        {
                            Writer.WriteString(@" ");
                        }
                        WriteValue(ai);
                    }
                    Writer.WriteEndAttribute();
                }
            }
            if (o.MaxRateSpecified)
            {
                WriteAttribute(@"MaxRate", @"", System.Xml.XmlConvert.ToString((System.Single)o.@MaxRate));
            }
            if (o.MaxTotalRateSpecified)
            {
                WriteAttribute(@"MaxTotalRate", @"", System.Xml.XmlConvert.ToString((System.Single)o.@MaxTotalRate));
            }
            if (o.MaxRecordingsSpecified)
            {
                WriteAttribute(@"MaxRecordings", @"", System.Xml.XmlConvert.ToString((System.Single)o.@MaxRecordings));
            }
            if (o.MaxRecordingJobsSpecified)
            {
                // MaxRecordingJobs is the only attribute here written through the Int32 overload
                // of XmlConvert.ToString.
                WriteAttribute(@"MaxRecordingJobs", @"", System.Xml.XmlConvert.ToString((System.Int32)o.@MaxRecordingJobs));
            }
            if (o.OptionsSpecified)
            {
                WriteAttribute(@"Options", @"", System.Xml.XmlConvert.ToString((System.Boolean)o.@Options));
            }
            if (o.MetadataRecordingSpecified)
            {
                WriteAttribute(@"MetadataRecording", @"", System.Xml.XmlConvert.ToString((System.Boolean)o.@MetadataRecording));
            }
            {
                // Uses the same space-separated list encoding as Encoding, with the same null and
                // empty-array behavior.
                System.String[] a = (System.String[])o.@SupportedExportFileFormats;
                if (a != null)
                {
                    Writer.WriteStartAttribute(null, @"SupportedExportFileFormats", @"");
                    for (System.Int32 ia = 0; ia < a.Length; ia++)
                    {
                        System.String ai = a[ia];
                        if (ia != 0)
                        {
                            Writer.WriteString(@" ");
                        }
                        WriteValue(ai);
                    }
                    Writer.WriteEndAttribute();
                }
            }
            {
                // Extension attributes are written as they are, after the known ones, so
                // attributes read into AnyAttr reappear on output.
                System.Xml.XmlAttribute[] a = (System.Xml.XmlAttribute[])o.AnyAttr;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        System.Xml.XmlAttribute ai = a[ia];
                        WriteXmlAttribute(ai, o);
                    }
                }
            }
            {
                // Child elements come last because no attribute can be added once an element's
                // content has started, so every attribute block above must run before this one.
                System.Xml.XmlElement[] a = (System.Xml.XmlElement[])o.Any;
                if (a != null)
                {
                    for (int ia = 0; ia < a.Length; ia++)
                    {
                        System.Xml.XmlElement ai = a[ia];
                        if (ai != null)
                        {
                            // Null entries in Any are skipped; each non-null element is written
                            // verbatim under its own name and namespace.
                            WriteElementLiteral(ai, @"", null, false, true);
                            continue;
                        }
                        if (ai == null)
                        {
                            continue;
                        }
                        throw CreateInvalidAnyTypeException(ai);
                    }
                }
            }
            WriteEndElement(o);
        }

        /// <summary>
        /// This override is required, but nothing is registered because every type written here is
        /// handled directly by the Write methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
    }

    public class XmlSerializationReaderGetServiceCapabilitiesResponse : XmlSerializationReader
    {
        /// <summary>
        /// Interned names filled by InitIDs: id2_Item is the recording WSDL namespace, and id3_Item
        /// is the empty string, used both as the namespace of unqualified attributes and as the
        /// expected xsi:type name of the response.
        /// </summary>
        private String id3_Item;
        private String id8_MaxRate;
        private String id5_DynamicRecordings;
        private String id6_DynamicTracks;
        private String id11_MaxRecordingJobs;
        private String id9_MaxTotalRate;
        private String id13_MetadataRecording;
        private String id2_Item;
        private String id4_Capabilities;
        private String id7_Encoding;
        private String id14_SupportedExportFileFormats;
        private String id12_Options;
        private String id10_MaxRecordings;
        private String id1_GetServiceCapabilitiesResponse;

        /// <summary>
        /// Entry point: skips to the first content node and requires it to be the response element
        /// in the recording namespace.
        /// </summary>
        public Object Read4_GetServiceCapabilitiesResponse()
        {
            Object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                if (((Reader.LocalName == id1_GetServiceCapabilitiesResponse) && (Reader.NamespaceURI == id2_Item)))
                {
                    o = Read3_GetServiceCapabilitiesResponse(false, true);
                }
                else
                {
                    // A root element with any other name or namespace raises an error instead of
                    // producing an empty result.
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                // A non-element node, such as the end of input, is reported through UnknownNode,
                // and the method returns null.
                UnknownNode(null, @"http://www.onvif.org/ver10/recording/wsdl:GetServiceCapabilitiesResponse");
            }
            return o;
        }

        /// <summary>
        /// Builds one response from the current element; with checkType true, an xsi:type
        /// attribute, if present, must carry the expected name and the recording namespace, or the
        /// read throws.
        /// </summary>
        global::Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse Read3_GetServiceCapabilitiesResponse(Boolean isNullable, Boolean checkType)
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
            global::Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse o;
            o = new global::Ion.Services.Web.OnVif.Recording.GetServiceCapabilitiesResponse();
            // Slot 0 records that Capabilities has been read, so only its first occurrence is
            // taken; during the attribute scan it is still false, so every xmlns declaration is
            // skipped and any other attribute goes to UnknownNode.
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
            // A self-closing response element yields an object whose Capabilities property stays
            // null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Walks the child nodes until the closing tag or the end of input; the first
            // Capabilities element in the recording namespace fills the property, and any later
            // one or any other node is passed to UnknownNode.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    if (!paramsRead[0] && ((Reader.LocalName == id4_Capabilities) && (Reader.NamespaceURI == id2_Item)))
                    {
                        o.Capabilities = Read2_Capabilities(false, true);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        UnknownNode(o, @"http://www.onvif.org/ver10/recording/wsdl:Capabilities");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver10/recording/wsdl:Capabilities");
                }
                Reader.MoveToContent();
                // CheckReaderCount gets this loop's counters on every pass so that the base reader
                // can detect a pass in which the reader did not advance.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes the closing tag so the caller's reader is left just after this element.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Capabilities element: known attributes fill typed properties, list attributes
        /// and unknown attributes collect in growable buffers, and every child element is kept as
        /// raw XML in Any.
        /// </summary>
        global::Ion.Services.Web.OnVif.Recording.Capabilities Read2_Capabilities(Boolean isNullable, Boolean checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            Boolean isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType && !(xsiType == null))
            {
                if (((xsiType.Name != id4_Capabilities) || (xsiType.Namespace != id2_Item)))
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            global::Ion.Services.Web.OnVif.Recording.Capabilities o;
            o = new global::Ion.Services.Web.OnVif.Recording.Capabilities();
            // Four buffer and count pairs: a_9 for child elements, a_2 for Encoding items, a_12
            // for export formats and a_13 for extension attributes; each buffer stays null until
            // its first item arrives.
            System.Xml.XmlElement[] a_9 = null;
            int ca_9 = 0;
            System.String[] a_2 = null;
            int ca_2 = 0;
            System.String[] a_12 = null;
            int ca_12 = 0;
            System.Xml.XmlAttribute[] a_13 = null;
            int ca_13 = 0;
            // Only slots 1, 2 and 4 to 9 are used, one for each scalar attribute; the two list
            // attributes have no slot and append every item they find.
            Boolean[] paramsRead = new Boolean[12];
            while (Reader.MoveToNextAttribute())
            {
                // Attributes match only when unqualified, since id3_Item is the empty namespace; a
                // DynamicRecordings attribute in some other namespace falls through to the
                // extension-attribute branch.
                if (!paramsRead[1] && ((Reader.LocalName == id5_DynamicRecordings) && (Reader.NamespaceURI == id3_Item)))
                {
                    // XmlConvert.ToBoolean accepts true, false, 1 and 0 after trimming whitespace;
                    // any other text throws a FormatException and aborts the whole read.
                    o.DynamicRecordings = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.DynamicRecordingsSpecified = true;
                    paramsRead[1] = true;
                    continue;
                }
                if (!paramsRead[2] && ((Reader.LocalName == id6_DynamicTracks) && (Reader.NamespaceURI == id3_Item)))
                {
                    o.DynamicTracks = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.DynamicTracksSpecified = true;
                    paramsRead[2] = true;
                    continue;
                }
                if ((Reader.LocalName == id7_Encoding) && (Reader.NamespaceURI == id3_Item))
                {
                    // Split with a null separator breaks on whitespace, so "a b" gives two items;
                    // a double space adds an empty-string item between them, and that item is
                    // kept.
                    string[] vals = Reader.Value.Split((char[])null);
                    int ivals = 0;
                    int nvals = vals.Length;
                    while (ivals < nvals)
                    {
                        // EnsureArrayIndex returns the same buffer while ca_2 is within its length
                        // and a larger copy once the count reaches it, so the store below stays in
                        // bounds.
                        a_2 = (System.String[])EnsureArrayIndex(a_2, ca_2, typeof(System.String));
                        a_2[ca_2++] = vals[ivals];
                        ivals += 1;
                    }
                    continue;
                }
                if (!paramsRead[4] && ((Reader.LocalName == id8_MaxRate) && (Reader.NamespaceURI == id3_Item)))
                {
                    // XmlConvert.ToSingle parses invariant text, so "25" becomes 25f; text that is
                    // not a number throws.
                    o.MaxRate = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.MaxRateSpecified = true;
                    paramsRead[4] = true;
                    continue;
                }
                if (!paramsRead[5] && ((Reader.LocalName == id9_MaxTotalRate) && (Reader.NamespaceURI == id3_Item)))
                {
                    o.MaxTotalRate = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.MaxTotalRateSpecified = true;
                    paramsRead[5] = true;
                    continue;
                }
                if (!paramsRead[6] && ((Reader.LocalName == id10_MaxRecordings) && (Reader.NamespaceURI == id3_Item)))
                {
                    o.MaxRecordings = System.Xml.XmlConvert.ToSingle(Reader.Value);
                    o.MaxRecordingsSpecified = true;
                    paramsRead[6] = true;
                    continue;
                }
                if (!paramsRead[7] && ((Reader.LocalName == id11_MaxRecordingJobs) && (Reader.NamespaceURI == id3_Item)))
                {
                    // An integer is required here, so a value such as "2.5", or one outside the
                    // Int32 range, throws instead of being rounded or clipped.
                    o.MaxRecordingJobs = System.Xml.XmlConvert.ToInt32(Reader.Value);
                    o.MaxRecordingJobsSpecified = true;
                    paramsRead[7] = true;
                    continue;
                }
                if (!paramsRead[8] && ((Reader.LocalName == id12_Options) && (Reader.NamespaceURI == id3_Item)))
                {
                    o.Options = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.OptionsSpecified = true;
                    paramsRead[8] = true;
                    continue;
                }
                if (!paramsRead[9] && ((Reader.LocalName == id13_MetadataRecording) && (Reader.NamespaceURI == id3_Item)))
                {
                    o.MetadataRecording = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.MetadataRecordingSpecified = true;
                    paramsRead[9] = true;
                    continue;
                }
                if ((Reader.LocalName == id14_SupportedExportFileFormats) && (Reader.NamespaceURI == id3_Item))
                {
                    string[] vals = Reader.Value.Split((char[])null);
                    int ivals = 0;
                    int nvals = vals.Length;
                    while (ivals < nvals)
                    {
                        a_12 = (System.String[])EnsureArrayIndex(a_12, ca_12, typeof(System.String));
                        a_12[ca_12++] = vals[ivals];
                        ivals += 1;
                    }
                    continue;
                }
                // Every remaining attribute that is not a namespace declaration is turned into an
                // XmlAttribute and kept in AnyAttr, which lets extension attributes survive a
                // round trip through the writer.
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_13 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_13, ca_13, typeof(System.Xml.XmlAttribute));
                    a_13[ca_13++] = attr;
                    continue;
                }
            }
            // Buffers are trimmed to their filled counts; with isNullable true, an untouched
            // buffer leaves its property null rather than an empty array.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlElement), true);
            o.Encoding = (System.String[])ShrinkArray(a_2, ca_2, typeof(System.String), true);
            o.SupportedExportFileFormats = (System.String[])ShrinkArray(a_12, ca_12, typeof(System.String), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For a self-closing element, the properties are assigned again from the same buffers
            // and counts, so they match what was set just above.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Encoding = (System.String[])ShrinkArray(a_2, ca_2, typeof(System.String), true);
                o.SupportedExportFileFormats = (System.String[])ShrinkArray(a_12, ca_12, typeof(System.String), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            // Every child element, whatever its name or namespace, is read as raw XML into Any;
            // non-element nodes such as text go to UnknownNode with no expected names.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
                {
                    a_9 = (System.Xml.XmlElement[])EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlElement));
                    a_9[ca_9++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    UnknownNode(o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // This final assignment comes after the child loop, so Any now includes the elements
            // collected in it.
            o.Encoding = (System.String[])ShrinkArray(a_2, ca_2, typeof(System.String), true);
            o.SupportedExportFileFormats = (System.String[])ShrinkArray(a_12, ca_12, typeof(System.String), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Interns each name that the Read methods compare against in the reader's name table; the
        /// fields stay null until this runs, so it must come before any Read call.
        /// </summary>
        protected override void InitIDs()
        {
            id3_Item = Reader.NameTable.Add(@"");
            id8_MaxRate = Reader.NameTable.Add(@"MaxRate");
            id5_DynamicRecordings = Reader.NameTable.Add(@"DynamicRecordings");
            id6_DynamicTracks = Reader.NameTable.Add(@"DynamicTracks");
            id11_MaxRecordingJobs = Reader.NameTable.Add(@"MaxRecordingJobs");
            id9_MaxTotalRate = Reader.NameTable.Add(@"MaxTotalRate");
            id13_MetadataRecording = Reader.NameTable.Add(@"MetadataRecording");
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/recording/wsdl");
            id4_Capabilities = Reader.NameTable.Add(@"Capabilities");
            id7_Encoding = Reader.NameTable.Add(@"Encoding");
            id14_SupportedExportFileFormats = Reader.NameTable.Add(@"SupportedExportFileFormats");
            id12_Options = Reader.NameTable.Add(@"Options");
            id10_MaxRecordings = Reader.NameTable.Add(@"MaxRecordings");
            id1_GetServiceCapabilitiesResponse = Reader.NameTable.Add(@"GetServiceCapabilitiesResponse");
        }
    }
}
