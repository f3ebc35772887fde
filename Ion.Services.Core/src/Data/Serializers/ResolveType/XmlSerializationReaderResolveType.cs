/*
 * Parses a Resolve element into a ResolveType object graph by walking the base class's XmlReader.
 * Read7_Resolve checks the outer element and calls Read6_ResolveType, which reads the
 * EndpointReference child through Read5_EndpointReferenceType; that method uses Read2, Read3 and
 * Read4 for Address, ReferenceParameters and Metadata. Each reader keeps unrecognised
 * non-namespace attributes in AnyAttr, and all but the Address reader keep unrecognised child
 * elements in Any. Names are matched by reference against strings that InitIDs adds to the
 * reader's name table, so InitIDs must run before any Read method.
 */
namespace Ion.Services.Core.Data.Serializers.ResolveType
{
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Core.Data;

    /// <summary>
    /// Each instance reads from the XmlReader exposed by the base class's Reader property and holds
    /// the name ids set by InitIDs for that read.
    /// </summary>
    public class XmlSerializationReaderResolveType : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Returns the parsed ResolveType and throws when the first element has another name or
        /// namespace. When no element is found, the node goes to the base unknown-node handling and
        /// the method returns null.
        /// </summary>
        public object Read7_Resolve()
        {
            object o = null;
            // MoveToContent skips the XML declaration, comments, processing instructions and
            // whitespace, so the check below sees the first real node.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Reference comparison works because LocalName and NamespaceURI come back as the
                // same atomised instances that InitIDs stored. A Resolve element in any other
                // namespace fails this test.
                if ((object)(Reader.LocalName) == (object)(id1_Resolve) && (object)(Reader.NamespaceURI) == (object)(id2_Item))
                {
                    o = Read6_ResolveType(false, false);
                }
                else
                {
                    throw CreateUnknownNodeException();
                }
            }
            else
            {
                UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2005/04/discovery:Resolve");
            }
            return (object)o;
        }

        /// <summary>
        /// Reads one ResolveType element with the reader on its start tag and leaves the reader
        /// just past its end tag. The flags turn on xsi:nil and xsi:type handling, but each call in
        /// this class passes false for both.
        /// </summary>
        global::Ion.Services.Core.Data.ResolveType Read6_ResolveType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // An absent xsi:type, or one naming ResolveType in the discovery namespace, is
                // accepted; any other declared type throws.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)(id3_ResolveType) && (object)((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)(id2_Item)))
                {
                }
                else
                {
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                }
            }
            // A nil element yields null before any attributes or children are read.
            if (isNull) return null;
            global::Ion.Services.Core.Data.ResolveType o;
            o = new global::Ion.Services.Core.Data.ResolveType();
            System.Xml.XmlElement[] a_7 = null;
            int ca_7 = 0;
            System.Xml.XmlAttribute[] aa_0 = null;
            int ca_0 = 0;
            // Slot 0 records that EndpointReference has been taken, so a repeated
            // EndpointReference falls through to Any instead of overwriting the first.
            bool[] paramsRead = new bool[3];
            // Each attribute except namespace declarations is copied into an XmlAttribute owned by
            // Document and collected in aa_0. ca_0 counts the filled entries, and EnsureArrayIndex
            // grows the array when ca_0 reaches its length.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    aa_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(aa_0, ca_0, typeof(System.Xml.XmlAttribute)); aa_0[ca_0++] = attr;
                }
            }
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            // MoveToElement returns the reader from the last attribute to the element itself,
            // where IsEmptyElement and ReadStartElement need it.
            Reader.MoveToElement();
            // A self-closing <Resolve/> has no children. Skip moves past it, and the object
            // returns with only AnyAttr filled and EndpointReference left null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            // whileIterations7 and readerCount7 let CheckReaderCount notice a pass of the loop
            // that did not move the reader, so it can stop a loop that makes no progress.
            int readerCount7 = ReaderCount;
            // The loop ends at the closing tag, or at None if the input runs out, and handles each
            // child once.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Example: with children EndpointReference, Foo and EndpointReference, all in
                    // the 2004/08 addressing namespace, the first sets EndpointReference. Foo and
                    // the second EndpointReference go to Any, in that order.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id4_EndpointReference) && (object)(Reader.NamespaceURI) == (object)(id5_Item)))
                    {
                        o.@EndpointReference = Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        // ReadXmlNode(false) copies the whole child subtree as an XmlElement and
                        // advances past it.
                        a_7 = (System.Xml.XmlElement[])EnsureArrayIndex(a_7, ca_7, typeof(System.Xml.XmlElement)); a_7[ca_7++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Text and other non-element content goes to the base unknown-node handling,
                    // which receives the expected name for its message; it is not kept on the
                    // object.
                    UnknownNode(o, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:EndpointReference");
                }
                // Moving to content again skips whitespace and comments, so the loop test sees the
                // next child or the end tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            // ShrinkArray trims each buffer to its count, so Any holds exactly ca_7 elements.
            // Because the nullable flag is true, a buffer that was never allocated stays null
            // rather than becoming an empty array.
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
            // ReadEndElement consumes </Resolve>, which leaves the reader where the caller expects
            // the next sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an EndpointReference element the same way, with three known children that are each
        /// taken once and in any order: Address via Read2, ReferenceParameters via Read3 and
        /// Metadata via Read4, all in the addressing namespace. Repeats and any other elements go
        /// to Any, and a missing known child leaves its property null.
        /// </summary>
        global::Ion.Services.Core.Data.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // Only EndpointReferenceType in the addressing namespace, or no xsi:type, is
                // accepted.
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)(id6_EndpointReferenceType) && (object)((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)(id5_Item)))
                {
                }
                else
                {
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                }
            }
            if (isNull) return null;
            global::Ion.Services.Core.Data.EndpointReferenceType o;
            o = new global::Ion.Services.Core.Data.EndpointReferenceType();
            System.Xml.XmlElement[] a_14 = null;
            int ca_14 = 0;
            System.Xml.XmlAttribute[] aa_0 = null;
            int ca_0 = 0;
            // Slots 0 to 2 mark Address, ReferenceParameters and Metadata as taken. A second
            // Address, for example, is kept in Any and does not replace the first.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    aa_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(aa_0, ca_0, typeof(System.Xml.XmlAttribute)); aa_0[ca_0++] = attr;
                }
            }
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // An empty <EndpointReference/> returns with Address, ReferenceParameters and Metadata
            // all null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlElement), true);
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
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id7_Address) && (object)(Reader.NamespaceURI) == (object)(id5_Item)))
                    {
                        o.@Address = Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id8_ReferenceParameters) && (object)(Reader.NamespaceURI) == (object)(id5_Item)))
                    {
                        o.@ReferenceParameters = Read3_ReferenceParametersType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(id9_Metadata) && (object)(Reader.NamespaceURI) == (object)(id5_Item)))
                    {
                        o.@Metadata = Read4_MetadataType(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        a_14 = (System.Xml.XmlElement[])EnsureArrayIndex(a_14, ca_14, typeof(System.Xml.XmlElement)); a_14[ca_14++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    UnknownNode(o, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:Address, http://schemas.xmlsoap.org/ws/2004/08/addressing:ReferenceParameters, http://schemas.xmlsoap.org/ws/2004/08/addressing:Metadata");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations14, ref readerCount14);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlElement), true);
            // Consuming the end tag hands control back to Read6_ResolveType, positioned after this
            // child.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Metadata element with no known children. Every child element is copied whole
        /// into Any and every non-namespace attribute into AnyAttr, so its content passes through
        /// as raw XML.
        /// </summary>
        global::Ion.Services.Core.Data.MetadataType Read4_MetadataType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)(id10_MetadataType) && (object)((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)(id5_Item)))
                {
                }
                else
                {
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                }
            }
            if (isNull) return null;
            global::Ion.Services.Core.Data.MetadataType o;
            o = new global::Ion.Services.Core.Data.MetadataType();
            System.Xml.XmlElement[] a_7 = null;
            int ca_7 = 0;
            System.Xml.XmlAttribute[] aa_0 = null;
            int ca_0 = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    aa_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(aa_0, ca_0, typeof(System.Xml.XmlAttribute)); aa_0[ca_0++] = attr;
                }
            }
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations21 = 0;
            int readerCount21 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_7 = (System.Xml.XmlElement[])EnsureArrayIndex(a_7, ca_7, typeof(System.Xml.XmlElement)); a_7[ca_7++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    // Non-element content such as text goes to unknown-node handling with no
                    // expected names and is not kept on the object.
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations21, ref readerCount21);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads ReferenceParameters the same way Read4_MetadataType reads Metadata: child elements
        /// go to Any and non-namespace attributes go to AnyAttr, so arbitrary parameter elements
        /// are preserved as XML.
        /// </summary>
        global::Ion.Services.Core.Data.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)(id11_ReferenceParametersType) && (object)((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)(id5_Item)))
                {
                }
                else
                {
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                }
            }
            if (isNull) return null;
            global::Ion.Services.Core.Data.ReferenceParametersType o;
            o = new global::Ion.Services.Core.Data.ReferenceParametersType();
            System.Xml.XmlElement[] a_7 = null;
            int ca_7 = 0;
            System.Xml.XmlAttribute[] aa_0 = null;
            int ca_0 = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    aa_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(aa_0, ca_0, typeof(System.Xml.XmlAttribute)); aa_0[ca_0++] = attr;
                }
            }
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations28 = 0;
            int readerCount28 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_7 = (System.Xml.XmlElement[])EnsureArrayIndex(a_7, ca_7, typeof(System.Xml.XmlElement)); a_7[ca_7++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations28, ref readerCount28);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            o.@Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an Address element whose content is text: attributes go to AnyAttr and the text
        /// becomes Value. There is no Any list, so a child element inside Address goes to
        /// unknown-node handling and is not kept.
        /// </summary>
        global::Ion.Services.Core.Data.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)((System.Xml.XmlQualifiedName)(xsiType)).Name == (object)(id12_AttributedURIType) && (object)((System.Xml.XmlQualifiedName)(xsiType)).Namespace == (object)(id5_Item)))
                {
                }
                else
                {
                    throw CreateUnknownTypeException((System.Xml.XmlQualifiedName)xsiType);
                }
            }
            if (isNull) return null;
            global::Ion.Services.Core.Data.AttributedURIType o;
            o = new global::Ion.Services.Core.Data.AttributedURIType();
            System.Xml.XmlAttribute[] aa_0 = null;
            int ca_0 = 0;
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    aa_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(aa_0, ca_0, typeof(System.Xml.XmlAttribute)); aa_0[ca_0++] = attr;
                }
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            // An empty <Address/> leaves Value null, not an empty string.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations35 = 0;
            int readerCount35 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // s37 is reset on each pass, so Value keeps only the last text run. For
                // <Address>a<x/>b</Address>, the element x is not kept and Value ends as b.
                string s37 = null;
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    UnknownNode(o, "");
                }
                else if (Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)
                {
                    // ReadString reads the run of adjacent text, CDATA and whitespace nodes as one
                    // string.
                    s37 = ReadString(s37, true);
                    o.@Value = s37;
                }
                else
                {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations35, ref readerCount35);
            }
            o.@AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(aa_0, ca_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Nothing is registered here; every type is read by the methods above.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// These name ids are filled by InitIDs. Until then they are null, and no name comparison
        /// in this class can succeed.
        /// </summary>
        string id4_EndpointReference;

        string id11_ReferenceParametersType;

        string id5_Item;

        string id9_Metadata;

        string id6_EndpointReferenceType;

        string id7_Address;

        string id3_ResolveType;

        string id1_Resolve;

        string id12_AttributedURIType;

        string id10_MetadataType;

        string id2_Item;

        string id8_ReferenceParameters;

        /// <summary>
        /// Adds each name and namespace to the reader's NameTable and keeps the returned instance,
        /// which is the same object the reader later reports for a matching name. This is what
        /// makes the reference comparisons in the Read methods valid.
        /// </summary>
        protected override void InitIDs()
        {
            id4_EndpointReference = Reader.NameTable.Add(@"EndpointReference");
            id11_ReferenceParametersType = Reader.NameTable.Add(@"ReferenceParametersType");
            // id5_Item holds the addressing namespace used for EndpointReference and its children;
            // id2_Item holds the discovery namespace of Resolve.
            id5_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            id9_Metadata = Reader.NameTable.Add(@"Metadata");
            id6_EndpointReferenceType = Reader.NameTable.Add(@"EndpointReferenceType");
            id7_Address = Reader.NameTable.Add(@"Address");
            id3_ResolveType = Reader.NameTable.Add(@"ResolveType");
            id1_Resolve = Reader.NameTable.Add(@"Resolve");
            id12_AttributedURIType = Reader.NameTable.Add(@"AttributedURIType");
            id10_MetadataType = Reader.NameTable.Add(@"MetadataType");
            id2_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            id8_ReferenceParameters = Reader.NameTable.Add(@"ReferenceParameters");
        }
    }
}
