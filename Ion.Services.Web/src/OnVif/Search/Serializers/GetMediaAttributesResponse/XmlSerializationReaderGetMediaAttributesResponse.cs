/*
 * Builds a GetMediaAttributesResponse object graph from XML by walking the base class's shared
 * Reader cursor down the element tree. Read13 checks the root element and hands off to Read12,
 * which collects MediaAttributes children through Read11. Read11 collects TrackAttributes through
 * Read10, which dispatches to the track-information, video, audio, metadata and extension readers,
 * while Read1, Read4 and Read6 turn element text into enum values. Names are matched by reference
 * against fields that InitIDs fills from the reader's name table, so InitIDs must have run on the
 * same reader before any read. Every element reader checks xsi:type, reads attributes, returns
 * early for a self-closing element, loops over its children until the end tag, and then consumes
 * that end tag so the caller continues at the next sibling.
 */
namespace Ion.Services.Web.OnVif.Search.Serializers.GetMediaAttributesResponse
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The Reader cursor, Document, the array helpers and unknown-node handling all come from the
    /// XmlSerializationReader base; the methods here only decide which branch each node takes and
    /// where its value is stored.
    /// </summary>
    public class XmlSerializationReaderGetMediaAttributesResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Each field holds the single string instance the reader's name table returns for one
        /// element name or namespace. The reads compare LocalName and NamespaceURI against these
        /// with reference equality, which only matches once InitIDs has stored the instances from
        /// this same reader.
        /// </summary>
        private string id11_VideoAttributes;
        private string id26_TrackToken;
        private string id16_PtzSpaces;
        private string id28_Description;
        private string id30_DataTo;
        private string id13_MetadataAttributes;
        /// <summary>
        /// Namespace of the response element and of its MediaAttributes children, set in InitIDs.
        /// </summary>
        private string id2_Item;
        private string id24_Height;
        private string id9_Until;
        private string id12_AudioAttributes;
        private string id23_Width;
        private string id4_MediaAttributes;
        private string id15_TrackAttributesExtension;
        private string id3_Item;
        private string id25_Framerate;
        private string id1_GetMediaAttributesResponse;
        private string id19_CanContainNotifications;
        private string id7_TrackAttributes;
        private string id21_Encoding;
        private string id8_From;
        private string id22_Samplerate;
        /// <summary>
        /// Namespace shared by every element below MediaAttributes and by the xsi:type names those
        /// readers accept, set in InitIDs.
        /// </summary>
        private string id5_Item;
        private string id27_TrackType;
        private string id14_Extension;
        private string id10_TrackInformation;
        private string id17_CanContainPTZ;
        private string id6_RecordingToken;
        private string id20_Bitrate;
        private string id18_CanContainAnalytics;
        private string id29_DataFrom;


        /// <summary>
        /// Entry point: returns the response object, or null when the cursor is not on an element.
        /// A root element with any other name or namespace throws.
        /// </summary>
        public object Read13_GetMediaAttributesResponse()
        {
            object o = null;
            // Skips whitespace, comments, processing instructions and the XML declaration, so the
            // test below sees the root element.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Casting to object forces reference comparison, which works only because the
                // reader gives back the same name-table instance that InitIDs stored.
                if ((object)((object)Reader.LocalName) == (object)((object)id1_GetMediaAttributesResponse) && (object)((object)Reader.NamespaceURI) == (object)((object)id2_Item))
                    o = Read12_GetMediaAttributesResponse(false, true);
                else
                    throw CreateUnknownNodeException();
            }
            else
                UnknownNode(null, @"http://www.onvif.org/ver10/search/wsdl:GetMediaAttributesResponse");
            return (object)o;
        }

        /// <summary>
        /// Reads one response element and gathers every MediaAttributes child, in document order,
        /// into an array.
        /// </summary>
        private Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse Read12_GetMediaAttributesResponse(bool isNullable, bool checkType)
        {
            // GetXsiType returns the xsi:type attribute as a qualified name, or null when the
            // element has none.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // An absent xsi:type, or one equal to id3_Item in the response namespace, is
                // accepted. Any other type name throws before any content is consumed.
                if (xsiType == null || ((object)((object)xsiType.Name) == (object)((object)id3_Item) && (object)((object)xsiType.Namespace) == (object)((object)id2_Item)))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            // isNull can only be true when the caller passes isNullable and ReadNull finds an
            // xsi:nil marker on the element.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse o;
            o = new Ion.Services.Web.OnVif.Search.GetMediaAttributesResponse();
            // a_0 is a growable buffer and ca_0 the number of filled slots; the buffer can be
            // longer than the count until ShrinkArray trims it.
            Ion.Services.Web.OnVif.Common.MediaAttributes[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes on the response element are not stored. Namespace declarations are passed
            // over, and every other attribute goes to UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            // Moves the cursor back from the last attribute to the element itself, which
            // IsEmptyElement and ReadStartElement need.
            Reader.MoveToElement();
            // A self-closing response element has no children. ShrinkArray with a null buffer and
            // the nullable flag yields null, so MediaAttributes is null rather than an empty
            // array.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.MediaAttributes = (Ion.Services.Web.OnVif.Common.MediaAttributes[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.MediaAttributes), true);
                return o;
            }
            // Consumes the start tag, then skips whitespace so the loop starts on the first child
            // or on the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These two counters let CheckReaderCount notice a pass that fails to move the reader
            // forward.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // Runs until the parent's end tag, or until the input runs out (None) when the
            // document is truncated.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // MediaAttributes may repeat and has no once-only flag. EnsureArrayIndex grows
                    // the buffer when the count reaches its length; with three children ca_0 ends
                    // at 3.
                    if ((object)((object)Reader.LocalName) == (object)((object)id4_MediaAttributes) && (object)((object)Reader.NamespaceURI) == (object)((object)id2_Item))
                    {
                        a_0 = (Ion.Services.Web.OnVif.Common.MediaAttributes[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.MediaAttributes)); a_0[ca_0++] = Read11_MediaAttributes(false, true);
                    }
                    else
                    {
                        // Any other element, including a MediaAttributes in the schema namespace,
                        // goes to UnknownNode, which consumes it; the string names the expected
                        // element for unknown-node handlers.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/search/wsdl:MediaAttributes");
                    }
                }
                else
                {
                    // Text and other non-element content at this level take the same unknown-node
                    // route.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/search/wsdl:MediaAttributes");
                }
                // Skips whitespace between siblings so the next test sees an element or the end
                // tag.
                Reader.MoveToContent();
                // Lets the base class detect a loop that has stopped advancing the reader, instead
                // of spinning forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to exactly ca_0 entries; with zero children the buffer is still
            // null and the property becomes null.
            o.MediaAttributes = (Ion.Services.Web.OnVif.Common.MediaAttributes[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.MediaAttributes), true);
            // Consumes the closing tag, leaving the cursor just after this element for the caller.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one MediaAttributes element: a recording token, a list of track attributes, a
        /// from/until pair, plus any extra elements and attributes kept as raw XML.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MediaAttributes Read11_MediaAttributes(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // The element itself was matched in the response namespace, but the xsi:type
                // accepted here must name MediaAttributes in the schema namespace id5_Item.
                if (xsiType == null || ((object)((object)xsiType.Name) == (object)((object)id4_MediaAttributes) && (object)((object)xsiType.Namespace) == (object)((object)id5_Item)))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MediaAttributes o;
            o = new Ion.Services.Web.OnVif.Common.MediaAttributes();
            // Three growable buffers with their counts: track objects, unmatched child elements
            // and unmatched attributes.
            Ion.Services.Web.OnVif.Common.TrackAttributes[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlElement[] a_114 = null;
            int ca_114 = 0;
            System.Xml.XmlAttribute[] a_115 = null;
            int ca_115 = 0;
            // Slots 0, 2 and 3 mark RecordingToken, From and Until as already read.
            bool[] paramsRead = new bool[6];
            // Every attribute except a namespace declaration is kept. Document.ReadNode copies it
            // into an XmlAttribute owned by the base class's Document, and ParseWsdlArrayType lets
            // the base inspect it; attributes a="1" and b="2" give an AnyAttr of length 2.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_115 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_115, ca_115, typeof(System.Xml.XmlAttribute)); a_115[ca_115++] = attr;
                }
            }
            // Only attributes have been read at this point, so TrackAttributes and Any come out
            // null while AnyAttr holds whatever was collected. Both exit paths below assign all
            // three again.
            o.TrackAttributes = (Ion.Services.Web.OnVif.Common.TrackAttributes[])ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.TrackAttributes), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_114, ca_114, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_115, ca_115, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing MediaAttributes keeps its attributes but has no token, tracks or
            // dates.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.TrackAttributes = (Ion.Services.Web.OnVif.Common.TrackAttributes[])ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.TrackAttributes), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_115, ca_115, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_114, ca_114, typeof(System.Xml.XmlElement), true);
                return o;
            }
            // Consumes the start tag and moves to the first child node.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // RecordingToken is taken at most once. A second RecordingToken fails the flag
                    // test and, matching no later branch, ends up in Any. ReadElementString reads
                    // the text and moves past the end tag.
                    if (!paramsRead[0] && (object)((object)Reader.LocalName) == (object)((object)id6_RecordingToken) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            o.RecordingToken = Reader.ReadElementString();
                        }
                        paramsRead[0] = true;
                    }
                    else
                    if ((object)((object)Reader.LocalName) == (object)((object)id7_TrackAttributes) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        // Read10 leaves the cursor after the track element's end tag, so the loop
                        // continues at the next sibling.
                        a_3 = (Ion.Services.Web.OnVif.Common.TrackAttributes[])EnsureArrayIndex(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.TrackAttributes)); a_3[ca_3++] = Read10_TrackAttributes(false, true);
                    }
                    else if (!paramsRead[2] && (object)((object)Reader.LocalName) == (object)((object)id8_From) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // ToDateTime parses the xsd dateTime text; malformed text throws and
                            // aborts the whole read instead of skipping the element.
                            o.From = System.Xml.Serialization.XmlSerializationReader.ToDateTime(Reader.ReadElementString());
                        }
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && (object)((object)Reader.LocalName) == (object)((object)id9_Until) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // Until is parsed the same way as From and is likewise accepted only
                            // once.
                            o.Until = System.Xml.Serialization.XmlSerializationReader.ToDateTime(Reader.ReadElementString());
                        }
                        paramsRead[3] = true;
                    }
                    else
                    {
                        // Any child that no branch above takes is kept whole as an XmlElement, in
                        // document order. This covers foreign elements and repeated
                        // RecordingToken, From or Until elements.
                        a_114 = (System.Xml.XmlElement[])EnsureArrayIndex(a_114, ca_114, typeof(System.Xml.XmlElement)); a_114[ca_114++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element content, such as stray text, goes to UnknownNode with the list
                    // of expected child names.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:RecordingToken, http://www.onvif.org/ver10/schema:TrackAttributes, http://www.onvif.org/ver10/schema:From, http://www.onvif.org/ver10/schema:Until");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Final trims: every buffer shrinks to its count, and a buffer that never received an
            // item becomes null.
            o.TrackAttributes = (Ion.Services.Web.OnVif.Common.TrackAttributes[])ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.TrackAttributes), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_115, ca_115, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_114, ca_114, typeof(System.Xml.XmlElement), true);
            // Consumes the end tag before returning to Read12.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one TrackAttributes element with up to five optional children, each taken at most
        /// once and in any order.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.TrackAttributes Read10_TrackAttributes(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((object)xsiType.Name) == (object)((object)id7_TrackAttributes) && (object)((object)xsiType.Namespace) == (object)((object)id5_Item)))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.TrackAttributes o;
            o = new Ion.Services.Web.OnVif.Common.TrackAttributes();
            // Only attributes are buffered here. Unlike MediaAttributes, unmatched child elements
            // are not kept.
            System.Xml.XmlAttribute[] a_8 = null;
            int ca_8 = 0;
            // Slots 0 to 4 mark TrackInformation, VideoAttributes, AudioAttributes,
            // MetadataAttributes and Extension.
            bool[] paramsRead = new bool[6];
            // Attributes other than namespace declarations are copied into AnyAttr, as in Read11.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_8 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_8, ca_8, typeof(System.Xml.XmlAttribute)); a_8[ca_8++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing TrackAttributes returns with only AnyAttr set and every child
            // property left at its default.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true);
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
                    // A second TrackInformation fails the flag test, falls through every branch
                    // and reaches UnknownNode, so only the first one is kept.
                    if (!paramsRead[0] && (object)((object)Reader.LocalName) == (object)((object)id10_TrackInformation) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // Each nested reader consumes its own element through its end tag, so
                            // after the call the cursor is on the next sibling.
                            o.TrackInformation = Read3_TrackInformation(false, true);
                        }
                        paramsRead[0] = true;
                    }
                    else
                    if (!paramsRead[1] && (object)((object)Reader.LocalName) == (object)((object)id11_VideoAttributes) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // Read5 is called with isNullable false, so an xsi:nil marker here is
                            // not checked.
                            o.VideoAttributes = Read5_VideoAttributes(false, true);
                        }
                        paramsRead[1] = true;
                    }
                    else
                    if (!paramsRead[2] && (object)((object)Reader.LocalName) == (object)((object)id12_AudioAttributes) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            o.AudioAttributes = Read7_AudioAttributes(false, true);
                        }
                        paramsRead[2] = true;
                    }
                    else
                    if (!paramsRead[3] && (object)((object)Reader.LocalName) == (object)((object)id13_MetadataAttributes) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            o.MetadataAttributes = Read8_MetadataAttributes(false, true);
                        }
                        paramsRead[3] = true;
                    }
                    else
                    if (!paramsRead[4] && (object)((object)Reader.LocalName) == (object)((object)id14_Extension) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // The Extension element is read as TrackAttributesExtension, whose
                            // children are all kept as raw XML.
                            o.Extension = Read9_TrackAttributesExtension(false, true);
                        }
                        paramsRead[4] = true;
                    }
                    else
                    {
                        // Unknown or repeated child elements are discarded through UnknownNode
                        // rather than stored.
                        UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:TrackInformation, http://www.onvif.org/ver10/schema:VideoAttributes, http://www.onvif.org/ver10/schema:AudioAttributes, http://www.onvif.org/ver10/schema:MetadataAttributes, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    // Non-element content at this level is handed to UnknownNode with the same
                    // list of expected names.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:TrackInformation, http://www.onvif.org/ver10/schema:VideoAttributes, http://www.onvif.org/ver10/schema:AudioAttributes, http://www.onvif.org/ver10/schema:MetadataAttributes, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true);
            // Consumes the end tag so Read11 resumes after this track.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an extension element that has no fixed fields: every child element is kept as raw
        /// XML in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.TrackAttributesExtension Read9_TrackAttributesExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((object)xsiType.Name) == (object)((object)id15_TrackAttributesExtension) && (object)((object)xsiType.Namespace) == (object)((object)id5_Item)))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.TrackAttributesExtension o;
            o = new Ion.Services.Web.OnVif.Common.TrackAttributesExtension();
            System.Xml.XmlElement[] a_15 = null;
            int ca_15 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes are not stored here; each one except a namespace declaration is reported
            // to UnknownNode.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing extension gives Any null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // Every child element, whatever its name or namespace, is captured in document
                // order; three children give an Any of length 3.
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    {
                        a_15 = (System.Xml.XmlElement[])EnsureArrayIndex(a_15, ca_15, typeof(System.Xml.XmlElement)); a_15[ca_15++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Text and other non-element content are handed to UnknownNode.
                    UnknownNode((object)o, @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Trims Any to the number of captured elements before consuming the end tag.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads metadata-track attributes: three once-only booleans, a whitespace-separated
        /// PtzSpaces attribute, plus extra elements and attributes.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MetadataAttributes Read8_MetadataAttributes(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((object)xsiType.Name) == (object)((object)id13_MetadataAttributes) && (object)((object)xsiType.Namespace) == (object)((object)id5_Item)))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MetadataAttributes o;
            o = new Ion.Services.Web.OnVif.Common.MetadataAttributes();
            // a_96 collects unmatched child elements, a_113 the PtzSpaces tokens and a_115 the
            // remaining attributes.
            System.Xml.XmlElement[] a_96 = null;
            int ca_96 = 0;
            string[] a_113 = null;
            int ca_113 = 0;
            System.Xml.XmlAttribute[] a_115 = null;
            int ca_115 = 0;
            // Slots 0 to 2 mark CanContainPTZ, CanContainAnalytics and CanContainNotifications.
            bool[] paramsRead = new bool[6];
            while (Reader.MoveToNextAttribute())
            {
                // PtzSpaces is recognised only when its namespace equals id3_Item; a PtzSpaces
                // attribute in another namespace falls to the generic branch and lands in AnyAttr.
                if ((object)((object)Reader.LocalName) == (object)((object)id16_PtzSpaces) && (object)((object)Reader.NamespaceURI) == (object)((object)id3_Item))
                {
                    // Split with a null separator splits on whitespace and keeps empty entries. "a
                    // b" gives two tokens, while "a  b" with two spaces gives three, the middle
                    // one empty.
                    string[] vals = Reader.Value.Split(null);
                    for (int ivals = 0; ivals < vals.Length; ivals++)
                    {
                        // Each token is appended separately, so the attribute becomes a string
                        // array, one entry per token.
                        a_113 = (string[])EnsureArrayIndex(a_113, ca_113, typeof(string)); a_113[ca_113++] = vals[ivals];
                    }
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Any other attribute that is not a namespace declaration is copied into
                    // AnyAttr.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_115 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_115, ca_115, typeof(System.Xml.XmlAttribute)); a_115[ca_115++] = attr;
                }
            }
            // At this point Any is null because no children have been read; PtzSpaces and AnyAttr
            // already reflect the attributes.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_96, ca_96, typeof(System.Xml.XmlElement), true);
            o.PtzSpaces = (string[])ShrinkArray(a_113, ca_113, typeof(string), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_115, ca_115, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For a self-closing element the booleans stay at their defaults and only the
            // attribute-derived arrays are set.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.PtzSpaces = (string[])ShrinkArray(a_113, ca_113, typeof(string), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_115, ca_115, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_96, ca_96, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // XmlConvert.ToBoolean accepts "true", "false", "1" and "0" after trimming
                    // whitespace; text such as "yes" throws FormatException.
                    if (!paramsRead[0] && (object)((object)Reader.LocalName) == (object)((object)id17_CanContainPTZ) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            o.CanContainPTZ = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        }
                        paramsRead[0] = true;
                    }
                    else
                    if (!paramsRead[1] && (object)((object)Reader.LocalName) == (object)((object)id18_CanContainAnalytics) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            o.CanContainAnalytics = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        }
                        paramsRead[1] = true;
                    }
                    else
                    if (!paramsRead[2] && (object)((object)Reader.LocalName) == (object)((object)id19_CanContainNotifications) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            o.CanContainNotifications = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        }
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Unmatched or repeated children are kept as raw XML in Any, so a second
                        // CanContainPTZ is stored there rather than overwriting the first.
                        a_96 = (System.Xml.XmlElement[])EnsureArrayIndex(a_96, ca_96, typeof(System.Xml.XmlElement)); a_96[ca_96++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element content is handed to UnknownNode with the three expected names.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:CanContainPTZ, http://www.onvif.org/ver10/schema:CanContainAnalytics, http://www.onvif.org/ver10/schema:CanContainNotifications");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // Final trims; an array with no entries becomes null, for example PtzSpaces when the
            // attribute is absent.
            o.PtzSpaces = (string[])ShrinkArray(a_113, ca_113, typeof(string), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_115, ca_115, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_96, ca_96, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads audio-track attributes: bitrate, encoding and sample rate, plus extra elements and
        /// attributes.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioAttributes Read7_AudioAttributes(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((object)xsiType.Name) == (object)((object)id12_AudioAttributes) && (object)((object)xsiType.Namespace) == (object)((object)id5_Item)))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AudioAttributes o;
            o = new Ion.Services.Web.OnVif.Common.AudioAttributes();
            System.Xml.XmlElement[] a_46 = null;
            int ca_46 = 0;
            System.Xml.XmlAttribute[] a_74 = null;
            int ca_74 = 0;
            // Slots 0 to 2 mark Bitrate, Encoding and Samplerate.
            bool[] paramsRead = new bool[5];
            // Attributes other than namespace declarations are collected into AnyAttr.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_74 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_74, ca_74, typeof(System.Xml.XmlAttribute)); a_74[ca_74++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_46, ca_46, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_74, ca_74, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing element leaves Bitrate unflagged and Encoding and Samplerate at their
            // defaults.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_74, ca_74, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_46, ca_46, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)((object)Reader.LocalName) == (object)((object)id20_Bitrate) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // BitrateSpecified records that Bitrate was present; without this
                            // element the flag stays false. Text "64000" gives 64000, while
                            // non-integer text or a value outside Int32 range throws.
                            o.BitrateSpecified = true;
                            o.Bitrate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        }
                        paramsRead[0] = true;
                    }
                    else
                    if (!paramsRead[1] && (object)((object)Reader.LocalName) == (object)((object)id21_Encoding) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // The raw element text goes through Read6, which accepts only the
                            // listed encoding names.
                            o.Encoding = Read6_AudioEncoding(Reader.ReadElementString());
                        }
                        paramsRead[1] = true;
                    }
                    else
                    if (!paramsRead[2] && (object)((object)Reader.LocalName) == (object)((object)id22_Samplerate) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // Samplerate has no presence flag, so an absent element is
                            // indistinguishable from a default value.
                            o.Samplerate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        }
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Other or repeated child elements are kept as raw XML in Any.
                        a_46 = (System.Xml.XmlElement[])EnsureArrayIndex(a_46, ca_46, typeof(System.Xml.XmlElement)); a_46[ca_46++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element content goes to UnknownNode with the three expected names.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Bitrate, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Samplerate");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_74, ca_74, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_46, ca_46, typeof(System.Xml.XmlElement), true);
            // Consumes the end tag so Read10 resumes at the next sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps element text to AudioEncoding by exact, case-sensitive match. "g711" or " G711 "
        /// with spaces throws, because the text reaches here untrimmed.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AudioEncoding Read6_AudioEncoding(string s)
        {
            switch (s)
            {
                case @"G711":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.G711;
                case @"G726":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.G726;
                case @"AAC":
                    return Ion.Services.Web.OnVif.Common.AudioEncoding.AAC;
                default:
                    // Any unlisted value throws an exception naming the value and the enum type,
                    // aborting the whole read.
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.AudioEncoding));
            }
        }

        /// <summary>
        /// Reads video-track attributes: bitrate, width, height, encoding and frame rate, plus
        /// extra elements and attributes.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoAttributes Read5_VideoAttributes(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((object)xsiType.Name) == (object)((object)id11_VideoAttributes) && (object)((object)xsiType.Namespace) == (object)((object)id5_Item)))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.VideoAttributes o;
            o = new Ion.Services.Web.OnVif.Common.VideoAttributes();
            System.Xml.XmlElement[] a_46 = null;
            int ca_46 = 0;
            System.Xml.XmlAttribute[] a_74 = null;
            int ca_74 = 0;
            // Slots 0 to 4 mark Bitrate, Width, Height, Encoding and Framerate.
            bool[] paramsRead = new bool[7];
            // Attributes other than namespace declarations are collected into AnyAttr.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_74 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_74, ca_74, typeof(System.Xml.XmlAttribute)); a_74[ca_74++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_46, ca_46, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_74, ca_74, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing element returns with no video fields set.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_74, ca_74, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_46, ca_46, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)((object)Reader.LocalName) == (object)((object)id20_Bitrate) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // As in the audio reader, only Bitrate carries a presence flag; Width
                            // and Height do not.
                            o.BitrateSpecified = true;
                            o.Bitrate = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        }
                        paramsRead[0] = true;
                    }
                    else
                    if (!paramsRead[1] && (object)((object)Reader.LocalName) == (object)((object)id23_Width) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // Width and Height parse as Int32; "1920" gives 1920, and non-integer
                            // text throws.
                            o.Width = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        }
                        paramsRead[1] = true;
                    }
                    else
                    if (!paramsRead[2] && (object)((object)Reader.LocalName) == (object)((object)id24_Height) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            o.Height = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        }
                        paramsRead[2] = true;
                    }
                    else
                    if (!paramsRead[3] && (object)((object)Reader.LocalName) == (object)((object)id21_Encoding) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // The encoding text must exactly match one of the names Read4 accepts.
                            o.Encoding = Read4_VideoEncoding(Reader.ReadElementString());
                        }
                        paramsRead[3] = true;
                    }
                    else
                    if (!paramsRead[4] && (object)((object)Reader.LocalName) == (object)((object)id25_Framerate) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // XmlConvert.ToSingle parses invariant-culture text such as "29.97"
                            // and also accepts INF, -INF and NaN; a comma decimal separator
                            // throws.
                            o.Framerate = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        }
                        paramsRead[4] = true;
                    }
                    else
                    {
                        // Other or repeated child elements are kept as raw XML in Any.
                        a_46 = (System.Xml.XmlElement[])EnsureArrayIndex(a_46, ca_46, typeof(System.Xml.XmlElement)); a_46[ca_46++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element content goes to UnknownNode with the five expected names.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:Bitrate, http://www.onvif.org/ver10/schema:Width, http://www.onvif.org/ver10/schema:Height, http://www.onvif.org/ver10/schema:Encoding, http://www.onvif.org/ver10/schema:Framerate");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_74, ca_74, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_46, ca_46, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps element text to VideoEncoding by exact, case-sensitive match; any other text
        /// throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoEncoding Read4_VideoEncoding(string s)
        {
            switch (s)
            {
                case @"JPEG":
                    return Ion.Services.Web.OnVif.Common.VideoEncoding.JPEG;
                case @"MPEG4":
                    return Ion.Services.Web.OnVif.Common.VideoEncoding.MPEG4;
                case @"H264":
                    return Ion.Services.Web.OnVif.Common.VideoEncoding.H264;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.VideoEncoding));
            }
        }

        /// <summary>
        /// Reads track identity: token, type, description and the data time range, each at most
        /// once, plus extra elements and attributes.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.TrackInformation Read3_TrackInformation(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((object)xsiType.Name) == (object)((object)id10_TrackInformation) && (object)((object)xsiType.Namespace) == (object)((object)id5_Item)))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.TrackInformation o;
            o = new Ion.Services.Web.OnVif.Common.TrackInformation();
            System.Xml.XmlElement[] a_46 = null;
            int ca_46 = 0;
            System.Xml.XmlAttribute[] a_74 = null;
            int ca_74 = 0;
            // Slots 0 to 4 mark TrackToken, TrackType, Description, DataFrom and DataTo.
            bool[] paramsRead = new bool[7];
            // Attributes other than namespace declarations are collected into AnyAttr.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_74 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_74, ca_74, typeof(System.Xml.XmlAttribute)); a_74[ca_74++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_46, ca_46, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_74, ca_74, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // A self-closing element returns with every track field unset.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_74, ca_74, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_46, ca_46, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)((object)Reader.LocalName) == (object)((object)id26_TrackToken) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // The token is stored as raw element text.
                            o.TrackToken = Reader.ReadElementString();
                        }
                        paramsRead[0] = true;
                    }
                    else
                    if (!paramsRead[1] && (object)((object)Reader.LocalName) == (object)((object)id27_TrackType) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // TrackType text must be one of the names Read1 accepts, or the read
                            // throws.
                            o.TrackType = Read1_TrackType(Reader.ReadElementString());
                        }
                        paramsRead[1] = true;
                    }
                    else
                    if (!paramsRead[2] && (object)((object)Reader.LocalName) == (object)((object)id28_Description) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            o.Description = Reader.ReadElementString();
                        }
                        paramsRead[2] = true;
                    }
                    else
                    if (!paramsRead[3] && (object)((object)Reader.LocalName) == (object)((object)id29_DataFrom) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            // DataFrom and DataTo are parsed as xsd dateTime, and malformed text
                            // throws.
                            o.DataFrom = System.Xml.Serialization.XmlSerializationReader.ToDateTime(Reader.ReadElementString());
                        }
                        paramsRead[3] = true;
                    }
                    else
                    if (!paramsRead[4] && (object)((object)Reader.LocalName) == (object)((object)id30_DataTo) && (object)((object)Reader.NamespaceURI) == (object)((object)id5_Item))
                    {
                        {
                            o.DataTo = System.Xml.Serialization.XmlSerializationReader.ToDateTime(Reader.ReadElementString());
                        }
                        paramsRead[4] = true;
                    }
                    else
                    {
                        // Other or repeated child elements are kept as raw XML in Any.
                        a_46 = (System.Xml.XmlElement[])EnsureArrayIndex(a_46, ca_46, typeof(System.Xml.XmlElement)); a_46[ca_46++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Non-element content goes to UnknownNode with the five expected names.
                    UnknownNode((object)o, @"http://www.onvif.org/ver10/schema:TrackToken, http://www.onvif.org/ver10/schema:TrackType, http://www.onvif.org/ver10/schema:Description, http://www.onvif.org/ver10/schema:DataFrom, http://www.onvif.org/ver10/schema:DataTo");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_74, ca_74, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_46, ca_46, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps element text to TrackType by exact, case-sensitive match. "video" in lower case
        /// throws.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.TrackType Read1_TrackType(string s)
        {
            switch (s)
            {
                case @"Video":
                    return Ion.Services.Web.OnVif.Common.TrackType.Video;
                case @"Audio":
                    return Ion.Services.Web.OnVif.Common.TrackType.Audio;
                case @"Metadata":
                    return Ion.Services.Web.OnVif.Common.TrackType.Metadata;
                case @"Extended":
                    return Ion.Services.Web.OnVif.Common.TrackType.Extended;
                default:
                    throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.TrackType));
            }
        }

        /// <summary>
        /// No read method in this class relies on callbacks, so none are registered.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// NameTable.Add returns the reader's existing instance when the string is already present,
        /// so later LocalName and NamespaceURI values from this reader are the very same objects.
        /// That is what makes the reference comparisons work. With a reader from a different name
        /// table nothing would match, and every element would take an unknown or error path.
        /// </summary>
        protected override void InitIDs()
        {
            id11_VideoAttributes = Reader.NameTable.Add(@"VideoAttributes");
            id26_TrackToken = Reader.NameTable.Add(@"TrackToken");
            id16_PtzSpaces = Reader.NameTable.Add(@"PtzSpaces");
            id28_Description = Reader.NameTable.Add(@"Description");
            id30_DataTo = Reader.NameTable.Add(@"DataTo");
            id13_MetadataAttributes = Reader.NameTable.Add(@"MetadataAttributes");
            // Namespace of the response wrapper and its MediaAttributes children.
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/search/wsdl");
            id24_Height = Reader.NameTable.Add(@"Height");
            id9_Until = Reader.NameTable.Add(@"Until");
            id12_AudioAttributes = Reader.NameTable.Add(@"AudioAttributes");
            id23_Width = Reader.NameTable.Add(@"Width");
            id4_MediaAttributes = Reader.NameTable.Add(@"MediaAttributes");
            id15_TrackAttributesExtension = Reader.NameTable.Add(@"TrackAttributesExtension");
            id3_Item = Reader.NameTable.Add(@"");
            id25_Framerate = Reader.NameTable.Add(@"Framerate");
            id1_GetMediaAttributesResponse = Reader.NameTable.Add(@"GetMediaAttributesResponse");
            id19_CanContainNotifications = Reader.NameTable.Add(@"CanContainNotifications");
            id7_TrackAttributes = Reader.NameTable.Add(@"TrackAttributes");
            id21_Encoding = Reader.NameTable.Add(@"Encoding");
            id8_From = Reader.NameTable.Add(@"From");
            id22_Samplerate = Reader.NameTable.Add(@"Samplerate");
            // Namespace of every element from MediaAttributes' children downward.
            id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id27_TrackType = Reader.NameTable.Add(@"TrackType");
            id14_Extension = Reader.NameTable.Add(@"Extension");
            id10_TrackInformation = Reader.NameTable.Add(@"TrackInformation");
            id17_CanContainPTZ = Reader.NameTable.Add(@"CanContainPTZ");
            id6_RecordingToken = Reader.NameTable.Add(@"RecordingToken");
            id20_Bitrate = Reader.NameTable.Add(@"Bitrate");
            id18_CanContainAnalytics = Reader.NameTable.Add(@"CanContainAnalytics");
            id29_DataFrom = Reader.NameTable.Add(@"DataFrom");
        }
    }
}
