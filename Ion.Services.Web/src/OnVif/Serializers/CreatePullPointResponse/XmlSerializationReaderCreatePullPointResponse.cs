/*
 * Turns a CreatePullPointResponse XML document into the Event and Common object graph. It reads
 * the root element, then the pull-point endpoint reference, then that reference's address,
 * reference parameters and metadata. Read7_CreatePullPointResponse is the public entry point, and
 * each private reader handles one element. Each reader checks any xsi:type, gathers unrecognized
 * attributes and children into AnyAttr and Any, fills its known members, and leaves the shared
 * Reader just past that element's end tag. Names are matched against the id fields, which InitIDs
 * fills from the reader's name table and which stay null until it has run.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Serializers.CreatePullPointResponse
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Reads one response per call through the base class's shared Reader and Document, so an
    /// instance follows that reader's position and is not meant for parallel reads.
    /// </summary>
    public class XmlSerializationReaderCreatePullPointResponse : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Atomized names from Reader.NameTable, set only in InitIDs; the xsi:type checks compare
        /// some of them by reference, so they must be the name table's own instances.
        /// </summary>
        private string id1_CreatePullPointResponse;
        private string id10_MetadataType;
        private string id8_ReferenceParameters;
        private string id11_ReferenceParametersType;
        private string id12_AttributedURIType;
        private string id4_PullPoint;
        private string id5_EndpointReferenceType;
        private string id7_Address;
        private string id3_Item;
        private string id9_Metadata;
        private string id6_Item;
        private string id2_Item;

        /// <summary>
        /// Returns the parsed response as object, or null when the content reached is not an
        /// element.
        /// </summary>
        public object Read7_CreatePullPointResponse()
        {
            object o = null;
            Reader.MoveToContent();
            // Only a root CreatePullPointResponse element in id2_Item's namespace is accepted; any
            // other element name or namespace throws rather than being skipped.
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                if (Reader.LocalName == id1_CreatePullPointResponse && Reader.NamespaceURI == id2_Item)
                    o = Read6_CreatePullPointResponse(false, true);
                else
                    throw CreateUnknownNodeException();
            }
            else
                UnknownNode(null, @"http://docs.oasis-open.org/wsn/b-2:CreatePullPointResponse");
            return (object)o;
        }

        /// <summary>
        /// Builds a CreatePullPointResponse from the current element; called with isNullable false,
        /// so ReadNull is skipped and the result is never null here.
        /// </summary>
        private Ion.Services.Web.OnVif.Event.CreatePullPointResponse Read6_CreatePullPointResponse(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // Accepts a missing xsi:type or one equal to id3_Item in id2_Item's namespace; the
                // object casts make these reference comparisons, which hold because both sides
                // come from the same name table.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id3_Item && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id2_Item))
                { }
                else
                {
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Event.CreatePullPointResponse o;
            o = new Ion.Services.Web.OnVif.Event.CreatePullPointResponse();
            // a_2 collects unmatched child elements and a_4 collects non-xmlns attributes; each
            // ca_ counter is the number of slots used, not the array length.
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_4 = null;
            int ca_4 = 0;
            // Visits every attribute of the element; namespace declarations are skipped, so only
            // content attributes reach AnyAttr.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    // EnsureArrayIndex grows the buffer when ca_4 reaches its length, so the
                    // following store at ca_4 is always in range.
                    a_4 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlAttribute));
                    a_4[ca_4++] = a;
                }
            }
            // Sets Any and AnyAttr early so they hold the trimmed buffers even before the children
            // are read; both are assigned again after the loop.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
            // One flag per known child; only the first flag is used, for PullPoint.
            bool[] paramsRead = new bool[3];
            Reader.MoveToElement();
            // For a self-closing element, Skip moves past it and the object is returned with its
            // attributes only; ReadStartElement would not apply here, since there is no end tag.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // whileIterations0 and readerCount0 let CheckReaderCount detect a loop pass that did
            // not advance the reader, which stops a stuck node from looping forever.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Only the first PullPoint in id2_Item's namespace fills o.PullPoint; a second
                    // one fails the paramsRead check and is kept in Any. For example, two
                    // PullPoint children give one PullPoint and a one-element Any.
                    if (!paramsRead[0] && Reader.LocalName == id4_PullPoint && Reader.NamespaceURI == id2_Item)
                    {
                        o.PullPoint = Read5_EndpointReferenceType(false, true);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        // Any other child element, including one with a known name in a different
                        // namespace, is read whole as a DOM node and appended to Any in document
                        // order.
                        a_2 = (System.Xml.XmlElement[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement));
                        a_2[ca_2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else UnknownNode(o, @"http://docs.oasis-open.org/wsn/b-2:PullPoint");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ShrinkArray trims each buffer to its used count; with isNullable true, a buffer that
            // was never allocated stays null, so no extras give null rather than an empty array.
            // For example, three stored attributes in a buffer of larger capacity come back as a
            // three-item array.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            // Consumes the closing tag so the caller's loop resumes at the next sibling.
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Event.CreatePullPointResponse)o;
        }

        /// <summary>
        /// Builds an EndpointReferenceType, used here for the PullPoint element, by the same
        /// attribute, empty-element and child-loop steps as the response reader, with id6_Item as
        /// the namespace.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // Accepts a missing xsi:type or EndpointReferenceType in id6_Item's namespace,
                // compared by reference against the name-table strings.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id5_EndpointReferenceType && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                { }
                else
                {
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EndpointReferenceType o;
            o = new Ion.Services.Web.OnVif.Common.EndpointReferenceType();
            System.Xml.XmlElement[] a_3 = null;
            int ca_3 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    a_5 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute));
                    a_5[ca_5++] = a;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            // Five flags are allocated, but only the first three are set, one each for Address,
            // ReferenceParameters and Metadata.
            bool[] paramsRead = new bool[5];
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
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
                    // The three known children may appear in any order; each is taken once, and a
                    // repeat of the same name falls through to Any.
                    if (!paramsRead[0] && Reader.LocalName == id7_Address && Reader.NamespaceURI == id6_Item)
                    {
                        o.Address = Read2_AttributedURIType(false, true);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && Reader.LocalName == id8_ReferenceParameters && Reader.NamespaceURI == id6_Item)
                    {
                        o.ReferenceParameters = Read3_ReferenceParametersType(false, true);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && Reader.LocalName == id9_Metadata && Reader.NamespaceURI == id6_Item)
                    {
                        o.Metadata = Read4_MetadataType(false, true);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Unmatched children, including extension elements and repeated known
                        // ones, are kept as raw XmlElement nodes.
                        a_3 = (System.Xml.XmlElement[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlElement));
                        a_3[ca_3++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else UnknownNode(o, @"http://www.w3.org/2005/08/addressing:Address, http://www.w3.org/2005/08/addressing:ReferenceParameters, http://www.w3.org/2005/08/addressing:Metadata");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Common.EndpointReferenceType)o;
        }

        /// <summary>
        /// Reads a MetadataType element; it has no typed members, so every child element goes into
        /// Any and every non-xmlns attribute into AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MetadataType Read4_MetadataType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id10_MetadataType && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                { }
                else
                {
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MetadataType o;
            o = new Ion.Services.Web.OnVif.Common.MetadataType();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    a_3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute));
                    a_3[ca_3++] = a;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            // The paramsRead array is allocated but never consulted, because this type has no
            // known children to match.
            bool[] paramsRead = new bool[2];
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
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
                    // Every child element is appended as a DOM node, so the element's full content
                    // survives for later inspection.
                    a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement));
                    a_1[ca_1++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else UnknownNode(o, @"");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Common.MetadataType)o;
        }

        /// <summary>
        /// Reads a ReferenceParametersType element the same way as MetadataType: all child elements
        /// are kept in Any and all non-xmlns attributes in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // Accepts a missing xsi:type or id11_ReferenceParametersType in id6_Item's
                // namespace.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id11_ReferenceParametersType && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                { }
                else
                {
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ReferenceParametersType o;
            o = new Ion.Services.Web.OnVif.Common.ReferenceParametersType();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    a_3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute));
                    a_3[ca_3++] = a;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            bool[] paramsRead = new bool[2];
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Each child is kept as an XmlElement in document order; nothing is
                    // interpreted here.
                    a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement));
                    a_1[ca_1++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else UnknownNode(o, @"");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Common.ReferenceParametersType)o;
        }

        /// <summary>
        /// Reads an AttributedURIType element into a trimmed Value string plus any extra
        /// attributes; it holds text only, so it has no Any buffer.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // The type check compares against id12_AttributedURIType, whose name-table string
                // is set in InitIDs, in id6_Item's namespace.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)xsiType).Name == (object)id12_AttributedURIType && (object)((System.Xml.XmlQualifiedName)xsiType).Namespace == (object)id6_Item))
                { }
                else
                {
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AttributedURIType o;
            o = new Ion.Services.Web.OnVif.Common.AttributedURIType();
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute a = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(a);
                    a_1 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute));
                    a_1[ca_1++] = a;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            bool[] paramsRead = new bool[2];
            Reader.MoveToElement();
            // A self-closing element returns with Value unset, since there is no text to read.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // tmp0 is reset on each pass, so ReadString starts fresh and does not join this
                // text with text from an earlier pass.
                string tmp0 = null;
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Child elements are not allowed inside this text value; they are passed to
                    // UnknownNode and not stored.
                    UnknownNode(o, @"");
                }
                else if (Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)
                {
                    // Text, CDATA and whitespace runs are read and trimmed. Each run overwrites
                    // Value, so if a comment splits the text, only the last run is kept. For
                    // example, "  a  " becomes "a".
                    tmp0 = ReadString(tmp0).Trim();
                    o.Value = tmp0;
                }
                else
                    UnknownNode(o, @"");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return (Ion.Services.Web.OnVif.Common.AttributedURIType)o;
        }

        /// <summary>
        /// No callbacks are registered; all reading goes through the Read methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Fills the id fields from Reader.NameTable, so the strings are atomized. The reference
        /// comparisons in the xsi:type checks work only with these instances, and the element match
        /// conditions read these fields, so this must run before any Read call.
        /// </summary>
        protected override void InitIDs()
        {
            id1_CreatePullPointResponse = Reader.NameTable.Add(@"CreatePullPointResponse");
            id10_MetadataType = Reader.NameTable.Add(@"MetadataType");
            id8_ReferenceParameters = Reader.NameTable.Add(@"ReferenceParameters");
            id11_ReferenceParametersType = Reader.NameTable.Add(@"ReferenceParametersType");
            id12_AttributedURIType = Reader.NameTable.Add(@"AttributedUriType");
            id4_PullPoint = Reader.NameTable.Add(@"PullPoint");
            id5_EndpointReferenceType = Reader.NameTable.Add(@"EndpointReferenceType");
            id7_Address = Reader.NameTable.Add(@"Address");
            id3_Item = Reader.NameTable.Add(@"");
            id9_Metadata = Reader.NameTable.Add(@"Metadata");
            // id6_Item holds the addressing namespace, used by the endpoint reference and its
            // children; id2_Item holds the notification namespace, used by the response and its
            // PullPoint.
            id6_Item = Reader.NameTable.Add(@"http://www.w3.org/2005/08/addressing");
            id2_Item = Reader.NameTable.Add(@"http://docs.oasis-open.org/wsn/b-2");
        }
    }
}
