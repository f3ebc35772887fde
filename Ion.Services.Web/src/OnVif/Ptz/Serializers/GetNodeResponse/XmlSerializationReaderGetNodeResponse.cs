using System.Xml;
using System.Xml.Serialization;
using Ion.Services.Web.OnVif.Common;
using Ion.Services.Web.OnVif.Ptz;

namespace Ion.Services.Web.OnVif.Ptz.Serializers.GetNodeResponse
{
    /// <summary>
    /// Derives from XmlSerializationReader and relies on the base class for Reader, Document, the
    /// array buffer helpers, unknown-node reporting and the name-table setup that fills the id
    /// fields below.
    /// </summary>
    public class XmlSerializationReaderGetNodeResponse : XmlSerializationReader
    {
        /// <summary>
        /// Each id field holds a string that InitIDs adds to Reader.NameTable. The Read methods
        /// test LocalName, NamespaceURI and xsi:type names against these fields with reference
        /// equality, which only matches when both strings come from that same table.
        /// </summary>
        private string id24_Item;
        private string id15_SupportedPresetTour;
        /// <summary>
        /// id3_Item is the namespace that the token and FixedHomePosition attributes of PTZNode
        /// must carry. Read82 also uses it as the accepted xsi:type name.
        /// </summary>
        private string id3_Item;
        private string id7_FixedHomePosition;
        private string id32_URI;
        private string id6_token;
        private string id11_HomeSupported;
        private string id27_ContinuousZoomVelocitySpace;
        private string id16_PTZNodeExtension2;
        private string id13_Extension;
        private string id10_MaximumNumberOfPresets;
        private string id29_ZoomSpeedSpace;
        private string id34_FloatRange;
        private string id14_PTZNodeExtension;
        private string id26_ContinuousPanTiltVelocitySpace;
        private string id38_YRange;
        private string id30_PTZSpacesExtension;
        private string id8_Name;
        private string id17_PTZPresetTourSupported;
        private string id19_PTZPresetTourOperation;
        private string id33_XRange;
        private string id31_Space1DDescription;
        private string id21_PTZSpaces;
        private string id1_GetNodeResponse;
        private string id18_MaximumNumberOfPresetTours;
        /// <summary>
        /// id2_Item is the namespace of the outer GetNodeResponse element and of its PTZNode child
        /// element; everything below that child is matched against id5_Item instead.
        /// </summary>
        private string id2_Item;
        private string id22_AbsolutePanTiltPositionSpace;
        private string id12_AuxiliaryCommands;
        private string id4_PTZNode;
        private string id23_AbsoluteZoomPositionSpace;
        /// <summary>
        /// id5_Item is the namespace for the PTZNode type and for every child element and type name
        /// read below the PTZNode element.
        /// </summary>
        private string id5_Item;
        private string id28_PanTiltSpeedSpace;
        private string id20_Item;
        private string id37_Space2DDescription;
        private string id35_Min;
        private string id9_SupportedPTZSpaces;
        private string id25_RelativeZoomTranslationSpace;
        private string id36_Max;

        /// <summary>
        /// Public entry point. MoveToContent skips non-content nodes such as whitespace and
        /// comments. A GetNodeResponse element in namespace id2_Item is then parsed without nil or
        /// type checks, and any other element throws. A non-element node, such as the end of input,
        /// is reported through UnknownNode and yields null. The caller receives an object and must
        /// cast it.
        /// </summary>
        public object Read83_GetNodeResponse()
        {
            object result = null;
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // The reference comparison only works because InitIDs added these names to
                // Reader.NameTable; if the reader used a different table, the strings would be
                // separate instances and every document would fall to the throw below.
                if ((object)Reader.LocalName == (object)id1_GetNodeResponse && (object)Reader.NamespaceURI == (object)id2_Item)
                    result = Read82_GetNodeResponse(false, false);
                else
                    throw CreateUnknownNodeException();
            }
            else
                UnknownNode(null, @"http://www.onvif.org/ver20/ptz/wsdl:GetNodeResponse");
            return result;
        }

        /// <summary>
        /// Builds a GetNodeResponse from the current element. It ignores xmlns declarations,
        /// reports any other attribute, and reads at most one PTZNode child. If the element is
        /// empty or has no such child, PTZNode is not assigned.
        /// </summary>
        Ion.Services.Web.OnVif.Ptz.GetNodeResponse Read82_GetNodeResponse(bool isNullable, bool checkType)
        {
            // xsi:type is looked up only when checkType is set; with checkType false, the type
            // check below is skipped entirely.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            // ReadNull inspects the xsi:nil attribute, and it is consulted only when the caller
            // marks the element as nullable.
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // Accepts an element with no xsi:type, or one naming id3_Item in namespace
                // id2_Item; any other declared type throws before anything is built.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            // A nil element returns null before any attribute is read, so the caller gets no
            // object rather than an empty one.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Ptz.GetNodeResponse o = new Ion.Services.Web.OnVif.Ptz.GetNodeResponse();
            // A single flag, for PTZNode, so a second PTZNode child is treated as unknown instead
            // of overwriting the first.
            bool[] paramsRead = new bool[1];
            // Walks all attributes. Namespace declarations pass silently, and anything else goes
            // to UnknownNode because GetNodeResponse has no attribute members.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            // Returns the reader from the last attribute to the element node; IsEmptyElement and
            // ReadStartElement below both need the reader positioned on the element itself.
            Reader.MoveToElement();
            // A self-closing element has no content and no end tag. Skip moves past it and the
            // method returns early, so ReadEndElement must not run on this path.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                return o;
            }
            // Consumes the start tag, then MoveToContent skips whitespace and comments so the loop
            // begins on the first child or on the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // The iteration counter and the saved ReaderCount let CheckReaderCount detect a pass
            // that consumed nothing, so a malformed body cannot keep the loop running forever.
            int whileIterations84 = 0;
            int readerCount84 = ReaderCount;
            // Runs until this element's own end tag, or until None if the input ends early.
            // Children are matched on every pass, so their order in the document does not matter.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Matches the PTZNode element in namespace id2_Item, while its content is
                    // matched in id5_Item. For example, with two PTZNode children, paramsRead[0]
                    // becomes true after the first, so the second falls to UnknownNode.
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id4_PTZNode && (object)Reader.NamespaceURI == (object)id2_Item)
                    {
                        o.PTZNode = Read81_PTZNode(false, false);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        // Any other element, including a repeated PTZNode, is reported with the
                        // expected-name list and consumed by UnknownNode.
                        UnknownNode(o, @"http://www.onvif.org/ver20/ptz/wsdl:PTZNode");
                    }
                }
                else
                {
                    // Text or other non-element content at this level also goes to UnknownNode,
                    // which consumes it so the loop keeps advancing.
                    UnknownNode(o, @"http://www.onvif.org/ver20/ptz/wsdl:PTZNode");
                }
                // Moves past whitespace and comments after each child, so the loop condition sees
                // the next element or the end tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations84, ref readerCount84);
            }
            // The base class ReadEndElement consumes the closing tag, leaving the reader on
            // whatever follows GetNodeResponse.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PTZNode. token and FixedHomePosition come from attributes, and other non-xmlns
        /// attributes are kept in AnyAttr. The body supplies Name, SupportedPTZSpaces,
        /// MaximumNumberOfPresets, HomeSupported, any number of AuxiliaryCommands and one
        /// Extension. Single-valued members keep their first occurrence; later duplicates are
        /// reported and skipped.
        /// </summary>
        Ion.Services.Web.OnVif.Common.PTZNode Read81_PTZNode(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // The accepted xsi:type here is PTZNode in namespace id5_Item, even though the
                // element itself was matched in id2_Item by Read82.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id4_PTZNode && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZNode o = new Ion.Services.Web.OnVif.Common.PTZNode();
            // a_13 with ca_13 buffers AuxiliaryCommands, and a_15 with ca_15 buffers extra
            // attributes. Each count is the number of filled slots, which can be below the buffer
            // length until ShrinkArray trims the buffer.
            string[] a_13 = null;
            int ca_13 = 0;
            System.Xml.XmlAttribute[] a_15 = null;
            int ca_15 = 0;
            // Nine flags indexed by member position: 0 token, 1 Name, 2 SupportedPTZSpaces, 3
            // MaximumNumberOfPresets, 4 HomeSupported, 6 Extension, 7 FixedHomePosition. Slots 5
            // and 8 belong to AuxiliaryCommands and AnyAttr, which accept repeats, so they are not
            // set.
            bool[] paramsRead = new bool[9];
            while (Reader.MoveToNextAttribute())
            {
                // The token attribute is matched in namespace id3_Item and stored as its raw text,
                // with no trimming or conversion.
                if (!paramsRead[0] && (object)Reader.LocalName == (object)id6_token && (object)Reader.NamespaceURI == (object)id3_Item)
                {
                    o.token = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!paramsRead[7] && (object)Reader.LocalName == (object)id7_FixedHomePosition && (object)Reader.NamespaceURI == (object)id3_Item)
                {
                    // XmlConvert.ToBoolean accepts the XML Schema forms true, false, 1 and 0, with
                    // surrounding whitespace allowed, and throws FormatException otherwise; for
                    // example, FixedHomePosition="1" sets true. The Specified flag records that
                    // the attribute was present, so false can be told apart from absent.
                    o.FixedHomePosition = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    o.FixedHomePositionSpecified = true;
                    paramsRead[7] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    // Any other attribute that is not a namespace declaration is turned into an
                    // XmlAttribute through the base Document and stored in the AnyAttr buffer
                    // instead of being reported.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns a buffer with room at index ca_15, allocating one
                    // on first use and growing it when full, so the post-increment store on the
                    // next line stays in bounds.
                    a_15 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_15, ca_15, typeof(System.Xml.XmlAttribute));
                    a_15[ca_15++] = attr;
                }
            }
            // Assigns the arrays as they stand after the attribute scan. Both are assigned again
            // on each exit path below, so the values the caller sees include any child elements
            // read later.
            o.AuxiliaryCommands = (string[])ShrinkArray(a_13, ca_13, typeof(string), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // For an element such as <PTZNode token="a"/>, only the attribute members are filled;
            // Name, SupportedPTZSpaces and the other element members are not assigned.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AuxiliaryCommands = (string[])ShrinkArray(a_13, ca_13, typeof(string), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations85 = 0;
            int readerCount85 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Name is read with ReadElementString, which requires text-only content; a
                    // Name element that contains child elements makes it throw.
                    if (!paramsRead[1] && (object)Reader.LocalName == (object)id8_Name && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        o.Name = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)Reader.LocalName == (object)id9_SupportedPTZSpaces && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // Read75_PTZSpaces consumes the whole SupportedPTZSpaces subtree,
                        // including its end tag, so the loop resumes at the next sibling.
                        o.SupportedPTZSpaces = Read75_PTZSpaces(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && (object)Reader.LocalName == (object)id10_MaximumNumberOfPresets && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // XmlConvert.ToInt32 parses invariant-culture integer text: "8" gives 8,
                        // while "eight" throws FormatException and a value outside the Int32 range
                        // throws OverflowException. Either exception propagates out through
                        // Read83.
                        o.MaximumNumberOfPresets = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && (object)Reader.LocalName == (object)id11_HomeSupported && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // HomeSupported follows the same boolean rules as FixedHomePosition, but
                        // no Specified flag is set for it here.
                        o.HomeSupported = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else if ((object)Reader.LocalName == (object)id12_AuxiliaryCommands && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // AuxiliaryCommands has no paramsRead check, so every occurrence is
                        // appended. Three such children leave ca_13 at 3, and ShrinkArray then
                        // yields a three-element array in document order.
                        a_13 = (string[])EnsureArrayIndex(a_13, ca_13, typeof(string));
                        a_13[ca_13++] = Reader.ReadElementString();
                    }
                    else if (!paramsRead[6] && (object)Reader.LocalName == (object)id13_Extension && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // Read80_PTZNodeExtension reads the first Extension; later ones fail the
                        // flag test and are reported as unknown.
                        o.Extension = Read80_PTZNodeExtension(false, false);
                        paramsRead[6] = true;
                    }
                    else
                    {
                        // Unmatched elements, including second copies of single-valued members,
                        // are reported with this list of expected names and consumed.
                        UnknownNode(o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:SupportedPTZSpaces, http://www.onvif.org/ver10/schema:MaximumNumberOfPresets, http://www.onvif.org/ver10/schema:HomeSupported, http://www.onvif.org/ver10/schema:AuxiliaryCommands, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:SupportedPTZSpaces, http://www.onvif.org/ver10/schema:MaximumNumberOfPresets, http://www.onvif.org/ver10/schema:HomeSupported, http://www.onvif.org/ver10/schema:AuxiliaryCommands, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations85, ref readerCount85);
            }
            // Final trim: ShrinkArray sizes each buffer down to its count, so unused growth slots
            // never reach the caller.
            o.AuxiliaryCommands = (string[])ShrinkArray(a_13, ca_13, typeof(string), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PTZNodeExtension. It reports any attribute other than a namespace declaration,
        /// reads one SupportedPresetTour and one Extension in namespace id5_Item, and keeps every
        /// other child element whole in Any.
        /// </summary>
        Ion.Services.Web.OnVif.Common.PTZNodeExtension Read80_PTZNodeExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id14_PTZNodeExtension && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZNodeExtension o = new Ion.Services.Web.OnVif.Common.PTZNodeExtension();
            // a_0 with ca_0 collects the unmatched child elements for Any. paramsRead[0] is the
            // slot of that repeatable member and stays false.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations86 = 0;
            int readerCount86 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Only the first SupportedPresetTour is parsed. A second one fails the flag
                    // test and, unlike in Read81, lands in Any instead of being reported.
                    if (!paramsRead[1] && (object)Reader.LocalName == (object)id15_SupportedPresetTour && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        o.SupportedPresetTour = Read78_PTZPresetTourSupported(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)Reader.LocalName == (object)id13_Extension && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // The Extension of this type is a PTZNodeExtension2, read by Read79. A
                        // repeated Extension also ends up in Any.
                        o.Extension = Read79_PTZNodeExtension2(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // ReadXmlNode(false) reads the entire current element subtree into an
                        // XmlElement, so unrecognised content is kept rather than skipped. The
                        // cast holds because this branch runs only on Element nodes.
                        a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                        a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Only non-element content reaches UnknownNode here, since every element is
                    // accepted by one of the branches above.
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:SupportedPresetTour, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations86, ref readerCount86);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PTZNodeExtension2, which has no named members. Attributes other than namespace
        /// declarations are reported, and every child element is captured whole as an XmlElement in
        /// Any.
        /// </summary>
        Ion.Services.Web.OnVif.Common.PTZNodeExtension2 Read79_PTZNodeExtension2(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id16_PTZNodeExtension2 && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZNodeExtension2 o = new Ion.Services.Web.OnVif.Common.PTZNodeExtension2();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations87 = 0;
            int readerCount87 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Each child element is appended whatever its name or namespace. For example,
                    // two children give ca_0 of 2 and a two-element Any after the final trim.
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                    a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    // Text or other non-element nodes go to UnknownNode, which consumes them so
                    // the loop advances.
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations87, ref readerCount87);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PTZPresetTourSupported from MaximumNumberOfPresetTours, any number of
        /// PTZPresetTourOperation values and one Extension. Every non-xmlns attribute is kept in
        /// AnyAttr, because this type names no attributes of its own.
        /// </summary>
        Ion.Services.Web.OnVif.Common.PTZPresetTourSupported Read78_PTZPresetTourSupported(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id17_PTZPresetTourSupported && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZPresetTourSupported o = new Ion.Services.Web.OnVif.Common.PTZPresetTourSupported();
            // a_1 with ca_1 buffers the tour operations, and a_3 with ca_3 the extra attributes.
            // paramsRead slots 1 and 3 belong to these repeatable members and are not set.
            Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute));
                    a_3[ca_3++] = attr;
                }
            }
            o.PTZPresetTourOperation = (Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.PTZPresetTourOperation = (Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations88 = 0;
            int readerCount88 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id18_MaximumNumberOfPresetTours && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // Parsed with XmlConvert.ToInt32, like MaximumNumberOfPresets; non-numeric
                        // or out-of-range text throws.
                        o.MaximumNumberOfPresetTours = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if ((object)Reader.LocalName == (object)id19_PTZPresetTourOperation && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // Repeatable: each PTZPresetTourOperation element's text is read,
                        // converted to the enum by Read76, and appended. For example, children
                        // Start, Pause and Stop give a three-element array in that order.
                        a_1 = (Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[])EnsureArrayIndex(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation));
                        a_1[ca_1++] = Read76_PTZPresetTourOperation(Reader.ReadElementString());
                    }
                    else if (!paramsRead[2] && (object)Reader.LocalName == (object)id13_Extension && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // Read77_Item reads the Extension as a PTZPresetTourSupportedExtension; a
                        // second Extension is reported and consumed.
                        o.Extension = Read77_Item(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        UnknownNode(o, @"http://www.onvif.org/ver10/schema:MaximumNumberOfPresetTours, http://www.onvif.org/ver10/schema:PTZPresetTourOperation, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:MaximumNumberOfPresetTours, http://www.onvif.org/ver10/schema:PTZPresetTourOperation, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations88, ref readerCount88);
            }
            o.PTZPresetTourOperation = (Ion.Services.Web.OnVif.Common.PTZPresetTourOperation[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PTZPresetTourSupportedExtension. Like Read79, it has no named members:
        /// attributes other than namespace declarations are reported, and all child elements are
        /// kept whole in Any.
        /// </summary>
        Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension Read77_Item(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id20_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension o = new Ion.Services.Web.OnVif.Common.PTZPresetTourSupportedExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations89 = 0;
            int readerCount89 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                    // ReadXmlNode consumes the child's whole subtree, so the next pass starts at
                    // the following sibling or at the end tag.
                    a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations89, ref readerCount89);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Maps element text to PTZPresetTourOperation by exact, case-sensitive comparison with no
        /// trimming. "Pause" gives Pause, but "pause" or " Pause" reaches the default branch and
        /// throws.
        /// </summary>
        Ion.Services.Web.OnVif.Common.PTZPresetTourOperation Read76_PTZPresetTourOperation(string s)
        {
            switch (s)
            {
                case @"Start": return Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Start;
                case @"Stop": return Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Stop;
                case @"Pause": return Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Pause;
                case @"Extended": return Ion.Services.Web.OnVif.Common.PTZPresetTourOperation.Extended;
                // CreateUnknownConstantException builds an exception naming the unexpected text
                // and the enum type. It is thrown here, so deserialization stops at the first
                // unrecognised operation.
                default: throw CreateUnknownConstantException(s, typeof(Ion.Services.Web.OnVif.Common.PTZPresetTourOperation));
            }
        }

        /// <summary>
        /// Builds PTZSpaces: eight repeatable lists of 1D or 2D space descriptions plus one
        /// Extension, with all non-xmlns attributes kept in AnyAttr. Elements from different lists
        /// may interleave in any order; each one is routed by name to its own buffer.
        /// </summary>
        Ion.Services.Web.OnVif.Common.PTZSpaces Read75_PTZSpaces(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id21_PTZSpaces && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZSpaces o = new Ion.Services.Web.OnVif.Common.PTZSpaces();
            // Buffers a_0 to a_7 match, in order, AbsolutePanTiltPositionSpace,
            // AbsoluteZoomPositionSpace, RelativePanTiltTranslationSpace,
            // RelativeZoomTranslationSpace, ContinuousPanTiltVelocitySpace,
            // ContinuousZoomVelocitySpace, PanTiltSpeedSpace and ZoomSpeedSpace; a_9 holds extra
            // attributes. Buffers a_0, a_2 and a_4 hold Space2DDescription, and the other five
            // hold Space1DDescription.
            Ion.Services.Web.OnVif.Common.Space2DDescription[] a_0 = null;
            int ca_0 = 0;
            Ion.Services.Web.OnVif.Common.Space1DDescription[] a_1 = null;
            int ca_1 = 0;
            Ion.Services.Web.OnVif.Common.Space2DDescription[] a_2 = null;
            int ca_2 = 0;
            Ion.Services.Web.OnVif.Common.Space1DDescription[] a_3 = null;
            int ca_3 = 0;
            Ion.Services.Web.OnVif.Common.Space2DDescription[] a_4 = null;
            int ca_4 = 0;
            Ion.Services.Web.OnVif.Common.Space1DDescription[] a_5 = null;
            int ca_5 = 0;
            Ion.Services.Web.OnVif.Common.Space1DDescription[] a_6 = null;
            int ca_6 = 0;
            Ion.Services.Web.OnVif.Common.Space1DDescription[] a_7 = null;
            int ca_7 = 0;
            System.Xml.XmlAttribute[] a_9 = null;
            int ca_9 = 0;
            // Ten flags follow the same member order. Only slot 8, for Extension, is ever set,
            // because the eight lists and AnyAttr accept repeats.
            bool[] paramsRead = new bool[10];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_9 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlAttribute));
                    a_9[ca_9++] = attr;
                }
            }
            // As in Read81, the lists are assigned from their buffers here, again on the
            // empty-element path, and again after the body; the final assignment is the one that
            // includes child elements.
            o.AbsolutePanTiltPositionSpace = (Ion.Services.Web.OnVif.Common.Space2DDescription[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true);
            o.AbsoluteZoomPositionSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
            o.RelativePanTiltTranslationSpace = (Ion.Services.Web.OnVif.Common.Space2DDescription[])ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true);
            o.RelativeZoomTranslationSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
            o.ContinuousPanTiltVelocitySpace = (Ion.Services.Web.OnVif.Common.Space2DDescription[])ShrinkArray(a_4, ca_4, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true);
            o.ContinuousZoomVelocitySpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_5, ca_5, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
            o.PanTiltSpeedSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_6, ca_6, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
            o.ZoomSpeedSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_7, ca_7, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AbsolutePanTiltPositionSpace = (Ion.Services.Web.OnVif.Common.Space2DDescription[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true);
                o.AbsoluteZoomPositionSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
                o.RelativePanTiltTranslationSpace = (Ion.Services.Web.OnVif.Common.Space2DDescription[])ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true);
                o.RelativeZoomTranslationSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
                o.ContinuousPanTiltVelocitySpace = (Ion.Services.Web.OnVif.Common.Space2DDescription[])ShrinkArray(a_4, ca_4, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true);
                o.ContinuousZoomVelocitySpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_5, ca_5, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
                o.PanTiltSpeedSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_6, ca_6, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
                o.ZoomSpeedSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_7, ca_7, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations90 = 0;
            int readerCount90 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Example trace: two AbsolutePanTiltPositionSpace children and one
                    // ZoomSpeedSpace child give ca_0 = 2 and ca_7 = 1. After the trim,
                    // AbsolutePanTiltPositionSpace has two entries and ZoomSpeedSpace one, while
                    // lists with no elements get whatever ShrinkArray returns for a null buffer.
                    if ((object)Reader.LocalName == (object)id22_AbsolutePanTiltPositionSpace && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        a_0 = (Ion.Services.Web.OnVif.Common.Space2DDescription[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription));
                        a_0[ca_0++] = Read72_Space2DDescription(false, false);
                    }
                    else if ((object)Reader.LocalName == (object)id23_AbsoluteZoomPositionSpace && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        a_1 = (Ion.Services.Web.OnVif.Common.Space1DDescription[])EnsureArrayIndex(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription));
                        a_1[ca_1++] = Read73_Space1DDescription(false, false);
                    }
                    else if ((object)Reader.LocalName == (object)id24_Item && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // id24_Item holds the RelativePanTiltTranslationSpace name (see InitIDs),
                        // so this branch fills the relative pan/tilt list with Space2DDescription
                        // entries.
                        a_2 = (Ion.Services.Web.OnVif.Common.Space2DDescription[])EnsureArrayIndex(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription));
                        a_2[ca_2++] = Read72_Space2DDescription(false, false);
                    }
                    else if ((object)Reader.LocalName == (object)id25_RelativeZoomTranslationSpace && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        a_3 = (Ion.Services.Web.OnVif.Common.Space1DDescription[])EnsureArrayIndex(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription));
                        a_3[ca_3++] = Read73_Space1DDescription(false, false);
                    }
                    else if ((object)Reader.LocalName == (object)id26_ContinuousPanTiltVelocitySpace && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        a_4 = (Ion.Services.Web.OnVif.Common.Space2DDescription[])EnsureArrayIndex(a_4, ca_4, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription));
                        a_4[ca_4++] = Read72_Space2DDescription(false, false);
                    }
                    else if ((object)Reader.LocalName == (object)id27_ContinuousZoomVelocitySpace && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        a_5 = (Ion.Services.Web.OnVif.Common.Space1DDescription[])EnsureArrayIndex(a_5, ca_5, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription));
                        a_5[ca_5++] = Read73_Space1DDescription(false, false);
                    }
                    else if ((object)Reader.LocalName == (object)id28_PanTiltSpeedSpace && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        a_6 = (Ion.Services.Web.OnVif.Common.Space1DDescription[])EnsureArrayIndex(a_6, ca_6, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription));
                        a_6[ca_6++] = Read73_Space1DDescription(false, false);
                    }
                    else if ((object)Reader.LocalName == (object)id29_ZoomSpeedSpace && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        a_7 = (Ion.Services.Web.OnVif.Common.Space1DDescription[])EnsureArrayIndex(a_7, ca_7, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription));
                        a_7[ca_7++] = Read73_Space1DDescription(false, false);
                    }
                    else if (!paramsRead[8] && (object)Reader.LocalName == (object)id13_Extension && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // Read74 reads the first Extension; a second Extension fails the flag test
                        // and is reported and consumed.
                        o.Extension = Read74_PTZSpacesExtension(false, false);
                        paramsRead[8] = true;
                    }
                    else
                    {
                        UnknownNode(o, @"http://www.onvif.org/ver10/schema:AbsolutePanTiltPositionSpace, http://www.onvif.org/ver10/schema:AbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:RelativePanTiltTranslationSpace, http://www.onvif.org/ver10/schema:RelativeZoomTranslationSpace, http://www.onvif.org/ver10/schema:ContinuousPanTiltVelocitySpace, http://www.onvif.org/ver10/schema:ContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:PanTiltSpeedSpace, http://www.onvif.org/ver10/schema:ZoomSpeedSpace, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:AbsolutePanTiltPositionSpace, http://www.onvif.org/ver10/schema:AbsoluteZoomPositionSpace, http://www.onvif.org/ver10/schema:RelativePanTiltTranslationSpace, http://www.onvif.org/ver10/schema:RelativeZoomTranslationSpace, http://www.onvif.org/ver10/schema:ContinuousPanTiltVelocitySpace, http://www.onvif.org/ver10/schema:ContinuousZoomVelocitySpace, http://www.onvif.org/ver10/schema:PanTiltSpeedSpace, http://www.onvif.org/ver10/schema:ZoomSpeedSpace, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations90, ref readerCount90);
            }
            // Final trim of each buffer to its count; the property order here matches the buffer
            // order declared above.
            o.AbsolutePanTiltPositionSpace = (Ion.Services.Web.OnVif.Common.Space2DDescription[])ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true);
            o.AbsoluteZoomPositionSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
            o.RelativePanTiltTranslationSpace = (Ion.Services.Web.OnVif.Common.Space2DDescription[])ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true);
            o.RelativeZoomTranslationSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_3, ca_3, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
            o.ContinuousPanTiltVelocitySpace = (Ion.Services.Web.OnVif.Common.Space2DDescription[])ShrinkArray(a_4, ca_4, typeof(Ion.Services.Web.OnVif.Common.Space2DDescription), true);
            o.ContinuousZoomVelocitySpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_5, ca_5, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
            o.PanTiltSpeedSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_6, ca_6, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
            o.ZoomSpeedSpace = (Ion.Services.Web.OnVif.Common.Space1DDescription[])ShrinkArray(a_7, ca_7, typeof(Ion.Services.Web.OnVif.Common.Space1DDescription), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a PTZSpacesExtension with no named members. Attributes other than namespace
        /// declarations are reported, and each child element is stored whole in Any.
        /// </summary>
        Ion.Services.Web.OnVif.Common.PTZSpacesExtension Read74_PTZSpacesExtension(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id30_PTZSpacesExtension && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.PTZSpacesExtension o = new Ion.Services.Web.OnVif.Common.PTZSpacesExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations91 = 0;
            int readerCount91 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_0 = (System.Xml.XmlElement[])EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement));
                    a_0[ca_0++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations91, ref readerCount91);
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a Space1DDescription from one URI and one XRange. Any attribute other than a
        /// namespace declaration, and any other child, is reported and consumed.
        /// </summary>
        Ion.Services.Web.OnVif.Common.Space1DDescription Read73_Space1DDescription(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id31_Space1DDescription && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Space1DDescription o = new Ion.Services.Web.OnVif.Common.Space1DDescription();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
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
            int whileIterations92 = 0;
            int readerCount92 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id32_URI && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // The URI text passes through the base class's CollapseWhitespace before
                        // it is stored, so whitespace around the value is normalised rather than
                        // kept in the URI property.
                        o.URI = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)Reader.LocalName == (object)id33_XRange && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // Read71_FloatRange consumes the whole XRange element, including its end
                        // tag.
                        o.XRange = Read71_FloatRange(false, false);
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode(o, @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations92, ref readerCount92);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a FloatRange from Min and Max children, which may appear in either order. A
        /// missing child leaves that property unassigned.
        /// </summary>
        Ion.Services.Web.OnVif.Common.FloatRange Read71_FloatRange(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id34_FloatRange && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FloatRange o = new Ion.Services.Web.OnVif.Common.FloatRange();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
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
            int whileIterations93 = 0;
            int readerCount93 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id35_Min && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // XmlConvert.ToSingle follows invariant XML Schema rules: "-1" gives -1,
                        // "0.5" gives 0.5, INF, -INF and NaN are accepted, and "0,5" throws
                        // FormatException regardless of the current culture.
                        o.Min = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)Reader.LocalName == (object)id36_Max && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // Max follows the same parsing rules. A second Min or Max element is
                        // reported rather than overwriting the first.
                        o.Max = System.Xml.XmlConvert.ToSingle(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else
                    {
                        UnknownNode(o, @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:Min, http://www.onvif.org/ver10/schema:Max");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations93, ref readerCount93);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a Space2DDescription from a URI, an XRange and a YRange. Both ranges go through
        /// the same Read71_FloatRange reader, and each member keeps its first occurrence.
        /// </summary>
        Ion.Services.Web.OnVif.Common.Space2DDescription Read72_Space2DDescription(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id37_Space2DDescription && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id5_Item))
                {
                }
                else
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Space2DDescription o = new Ion.Services.Web.OnVif.Common.Space2DDescription();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    UnknownNode(o);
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
            int whileIterations94 = 0;
            int readerCount94 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (!paramsRead[0] && (object)Reader.LocalName == (object)id32_URI && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // Same whitespace handling as the URI in Read73.
                        o.URI = CollapseWhitespace(Reader.ReadElementString());
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && (object)Reader.LocalName == (object)id33_XRange && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        o.XRange = Read71_FloatRange(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && (object)Reader.LocalName == (object)id38_YRange && (object)Reader.NamespaceURI == (object)id5_Item)
                    {
                        // YRange has its own flag, so XRange and YRange can each be read once, in
                        // any order.
                        o.YRange = Read71_FloatRange(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        UnknownNode(o, @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http://www.onvif.org/ver10/schema:YRange");
                    }
                }
                else
                {
                    UnknownNode(o, @"http://www.onvif.org/ver10/schema:URI, http://www.onvif.org/ver10/schema:XRange, http://www.onvif.org/ver10/schema:YRange");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations94, ref readerCount94);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Required by the base class; this reader registers no callbacks.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Adds every element, attribute, type and namespace name used above to Reader.NameTable
        /// and keeps the returned instances. The base class runs this when the reader is
        /// initialised, and every reference comparison in the Read methods depends on it having run
        /// against the same reader.
        /// </summary>
        protected override void InitIDs()
        {
            // id24_Item holds the RelativePanTiltTranslationSpace element name matched in Read75.
            id24_Item = Reader.NameTable.Add(@"RelativePanTiltTranslationSpace");
            id15_SupportedPresetTour = Reader.NameTable.Add(@"SupportedPresetTour");
            id3_Item = Reader.NameTable.Add(@"");
            id7_FixedHomePosition = Reader.NameTable.Add(@"FixedHomePosition");
            id32_URI = Reader.NameTable.Add(@"URI");
            id6_token = Reader.NameTable.Add(@"token");
            id11_HomeSupported = Reader.NameTable.Add(@"HomeSupported");
            id27_ContinuousZoomVelocitySpace = Reader.NameTable.Add(@"ContinuousZoomVelocitySpace");
            id16_PTZNodeExtension2 = Reader.NameTable.Add(@"PTZNodeExtension2");
            id13_Extension = Reader.NameTable.Add(@"Extension");
            id10_MaximumNumberOfPresets = Reader.NameTable.Add(@"MaximumNumberOfPresets");
            id29_ZoomSpeedSpace = Reader.NameTable.Add(@"ZoomSpeedSpace");
            id34_FloatRange = Reader.NameTable.Add(@"FloatRange");
            id14_PTZNodeExtension = Reader.NameTable.Add(@"PTZNodeExtension");
            id26_ContinuousPanTiltVelocitySpace = Reader.NameTable.Add(@"ContinuousPanTiltVelocitySpace");
            id38_YRange = Reader.NameTable.Add(@"YRange");
            id30_PTZSpacesExtension = Reader.NameTable.Add(@"PTZSpacesExtension");
            id8_Name = Reader.NameTable.Add(@"Name");
            id17_PTZPresetTourSupported = Reader.NameTable.Add(@"PTZPresetTourSupported");
            id19_PTZPresetTourOperation = Reader.NameTable.Add(@"PTZPresetTourOperation");
            id33_XRange = Reader.NameTable.Add(@"XRange");
            id31_Space1DDescription = Reader.NameTable.Add(@"Space1DDescription");
            id21_PTZSpaces = Reader.NameTable.Add(@"PTZSpaces");
            id1_GetNodeResponse = Reader.NameTable.Add(@"GetNodeResponse");
            id18_MaximumNumberOfPresetTours = Reader.NameTable.Add(@"MaximumNumberOfPresetTours");
            // The two namespace strings are added like the local names, so the NamespaceURI tests
            // are reference comparisons too.
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/ptz/wsdl");
            id22_AbsolutePanTiltPositionSpace = Reader.NameTable.Add(@"AbsolutePanTiltPositionSpace");
            id12_AuxiliaryCommands = Reader.NameTable.Add(@"AuxiliaryCommands");
            id4_PTZNode = Reader.NameTable.Add(@"PTZNode");
            id23_AbsoluteZoomPositionSpace = Reader.NameTable.Add(@"AbsoluteZoomPositionSpace");
            id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id28_PanTiltSpeedSpace = Reader.NameTable.Add(@"PanTiltSpeedSpace");
            id20_Item = Reader.NameTable.Add(@"PTZPresetTourSupportedExtension");
            id37_Space2DDescription = Reader.NameTable.Add(@"Space2DDescription");
            id35_Min = Reader.NameTable.Add(@"Min");
            id9_SupportedPTZSpaces = Reader.NameTable.Add(@"SupportedPTZSpaces");
            id25_RelativeZoomTranslationSpace = Reader.NameTable.Add(@"RelativeZoomTranslationSpace");
            id36_Max = Reader.NameTable.Add(@"Max");
        }
    }
}
