/*
 * Turns a ProbeMatches XML document into Ion.Framework.Data objects by walking an XmlReader
 * element by element. Read9_ProbeMatches checks the root element and hands it to
 * Read8_ProbeMatchesType, which collects ProbeMatch children through Read7_ProbeMatchType; that
 * method fills in the endpoint reference, types, scopes, transport addresses and version, going
 * down into Read5 (which uses Read2, Read3 and Read4) and Read6. Each Read method follows the same
 * steps: an optional xsi:type check, attributes gathered into AnyAttr, a shortcut for empty
 * elements, then a child loop guarded by CheckReaderCount, and finally ReadEndElement. Names are
 * compared by reference against strings that InitIDs adds to the reader's NameTable, so InitIDs
 * must run on the same reader before any Read method. In most of these types, child elements that
 * are not recognised are kept as raw XmlElement values instead of being discarded.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ProbeMatchesType
{
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;


    /// <summary>
    /// Derives from XmlSerializationReader, which provides Reader, Document and the helpers used
    /// below: EnsureArrayIndex, ShrinkArray, UnknownNode, ReadXmlNode, ReadEndElement and
    /// CheckReaderCount.
    /// </summary>
    public class XmlSerializationReaderProbeMatchesType : System.Xml.Serialization.XmlSerializationReader
    {

        /// <summary>
        /// Each id field holds the atomized instance of one element, type or namespace name, taken
        /// from the reader's NameTable in InitIDs. Until InitIDs runs, every field is null and no
        /// name comparison can match.
        /// </summary>
        private string id12_ScopesType;
        private string id10_XAddrs;
        private string id9_Scopes;
        private string id16_Address;
        private string id4_ProbeMatch;
        /// <summary>
        /// Holds the namespace for EndpointReference, its Address, ReferenceParameters and Metadata
        /// children, and their type names. Elements with these local names in any other namespace
        /// are not matched.
        /// </summary>
        private string id7_Item;
        private string id21_AttributedURIType;
        private string id19_MetadataType;
        private string id8_Types;
        private string id5_ProbeMatchType;
        private string id14_Item;
        private string id1_ProbeMatches;
        private string id3_ProbeMatchesType;
        private string id20_ReferenceParametersType;
        private string id13_MatchBy;
        private string id18_Metadata;
        private string id6_EndpointReference;
        private string id11_MetadataVersion;
        private string id17_ReferenceParameters;
        /// <summary>
        /// Holds the namespace for ProbeMatches, ProbeMatch, Types, Scopes, XAddrs and
        /// MetadataVersion, and for the ProbeMatchesType, ProbeMatchType and ScopesType type names.
        /// </summary>
        private string id2_Item;
        private string id15_EndpointReferenceType;
        /// <summary>
        /// Entry point. It returns the parsed ProbeMatchesType as an object, or null when the
        /// reader holds no element at all.
        /// </summary>
        public object Read9_ProbeMatches()
        {
            object o = null;
            // Skips the XML declaration, comments and whitespace, so that the node test below sees
            // the root element itself.
            Reader.MoveToContent();
            if (Reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // Reference equality is enough here because the reader returns LocalName and
                // NamespaceURI from the same NameTable that InitIDs filled. A root with the right
                // local name but a different namespace still throws.
                if ((((object)Reader.LocalName == (object)id1_ProbeMatches) && ((object)Reader.NamespaceURI == (object)id2_Item)))
                {
                    // Both flags are false, so on this path the root's xsi:nil and xsi:type
                    // attributes are not checked; they are collected like any other attribute.
                    o = Read8_ProbeMatchesType(false, false);
                }
                else
                    throw CreateUnknownNodeException();
            }
            else
                UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2005/04/discovery:ProbeMatches");
            // o is still null here when UnknownNode was reached, for example on input that ends
            // before any element appears.
            return (object)o;
        }

        /// <summary>
        /// Reads one ProbeMatches element, from its start tag through its end tag, and leaves the
        /// reader on the node after the end tag.
        /// </summary>
        Ion.Framework.Data.ProbeMatchesType Read8_ProbeMatchesType(bool isNullable, bool checkType)
        {
            // GetXsiType is only consulted when the caller asks for type checking. Otherwise
            // xsiType stays null and the check below is skipped.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                // The check accepts a missing xsi:type or an exact ProbeMatchesType match in the
                // discovery namespace. Any other declared type throws, and nothing is read.
                if (xsiType == null || ((object)xsiType.Name == (object)id3_ProbeMatchesType && (object)xsiType.Namespace == (object)id2_Item))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            // This returns null only when isNullable was set and ReadNull found xsi:nil on the
            // element.
            if (isNull) return null;
            Ion.Framework.Data.ProbeMatchesType o;
            o = new Ion.Framework.Data.ProbeMatchesType();
            // Each a_/ca_ pair is a growable array and the number of slots in use. a_0 collects
            // ProbeMatch children, a_1 unrecognised child elements and a_2 extra attributes.
            Ion.Framework.Data.ProbeMatchType[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[3];
            // Namespace declarations are skipped. Every other attribute is turned into an
            // XmlAttribute through Document, so that attributes with unknown names survive in
            // AnyAttr.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns an array big enough for index ca_2, replacing it
                    // with a larger copy when needed. The post-increment then stores the attribute
                    // and advances the count.
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
                }
            }
            // With the nullable flag set, ShrinkArray returns null when nothing was collected, and
            // otherwise an array trimmed to the count. For example, three ProbeMatch children give
            // an array of length 3, and none gives null, not an empty array.
            o.ProbeMatch = (Ion.Framework.Data.ProbeMatchType[])ShrinkArray(a_0, ca_0, typeof(Ion.Framework.Data.ProbeMatchType), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            // Moves the reader back from the last attribute to the element, because IsEmptyElement
            // is only meaningful on the element node.
            Reader.MoveToElement();
            // A self-closing ProbeMatches has no end tag to read. Skip consumes it, and every
            // collection stays null.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.ProbeMatch = (Ion.Framework.Data.ProbeMatchType[])ShrinkArray(a_0, ca_0, typeof(Ion.Framework.Data.ProbeMatchType), true);
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
                return o;
            }
            // Consumes the start tag so that the loop begins at the first child node.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // Takes a snapshot of how much the reader has moved, so that CheckReaderCount can tell
            // whether an iteration made progress.
            int readerCount0 = ReaderCount;
            // The loop stops at this element's end tag, or at None if the input ends early. In the
            // second case ReadEndElement below fails.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if ((((object)Reader.LocalName == (object)id4_ProbeMatch) && ((object)Reader.NamespaceURI == (object)id2_Item)))
                    {
                        // ProbeMatch children are added in document order, however many appear.
                        a_0 = (Ion.Framework.Data.ProbeMatchType[])EnsureArrayIndex(a_0, ca_0, typeof(Ion.Framework.Data.ProbeMatchType)); a_0[ca_0++] = Read7_ProbeMatchType(false, false);
                    }
                    else
                    {
                        // Any other element is read whole into an XmlElement and kept in Any.
                        // ReadXmlNode consumes the element, so the reader moves past it.
                        a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement)); a_1[ca_1++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, @"http://schemas.xmlsoap.org/ws/2005/04/discovery:ProbeMatch");
                // Skips whitespace, comments and processing instructions between children, so the
                // next test sees the next element or the end tag.
                Reader.MoveToContent();
                // If an iteration leaves the reader where it was, this raises an error instead of
                // looping forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            o.ProbeMatch = (Ion.Framework.Data.ProbeMatchType[])ShrinkArray(a_0, ca_0, typeof(Ion.Framework.Data.ProbeMatchType), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            // Consumes the closing tag, so the caller resumes on the node that follows this
            // element.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one ProbeMatch element. Its known children may come in any order, and each is
        /// taken at most once.
        /// </summary>
        Ion.Framework.Data.ProbeMatchType Read7_ProbeMatchType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)xsiType.Name == (object)id5_ProbeMatchType && (object)xsiType.Namespace == (object)id2_Item))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.ProbeMatchType o;
            o = new Ion.Framework.Data.ProbeMatchType();
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            // Slots 0 to 4 record whether EndpointReference, Types, Scopes, XAddrs and
            // MetadataVersion have been read. Once a flag is set, a repeat of that child no longer
            // matches and ends up in Any.
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_5 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute)); a_5[ca_5++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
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
                    // EndpointReference is matched in the addressing namespace, unlike the other
                    // children. An EndpointReference element in the discovery namespace falls
                    // through to Any.
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id6_EndpointReference) && ((object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        o.EndpointReference = Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id8_Types) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // Types is stored as the raw element text and is not split into names.
                        // ReadElementString throws if the element contains child elements.
                        o.Types = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id9_Scopes) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // Scopes needs its own reader because it has a MatchBy attribute and text
                        // content.
                        o.Scopes = Read6_ScopesType(false, false);
                        paramsRead[2] = true;
                    }
                    else if (!paramsRead[3] && ((object)Reader.LocalName == (object)id10_XAddrs) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // XAddrs is kept as a single string, the same way Types is, with no
                        // splitting into separate addresses.
                        o.XAddrs = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)Reader.LocalName == (object)id11_MetadataVersion) && ((object)Reader.NamespaceURI == (object)id2_Item))
                    {
                        // The text must fit an unsigned 32-bit value. For example, "7" gives 7,
                        // "-1" or "4294967296" throws OverflowException, and "abc" throws
                        // FormatException. The exception aborts the whole read.
                        o.MetadataVersion = System.Xml.XmlConvert.ToUInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else
                    {
                        // Extension elements and repeated known children are kept here in document
                        // order.
                        a_4 = (System.Xml.XmlElement[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement)); a_4[ca_4++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:EndpointReference, http://schemas.xmlsoap.org/ws/2005/04/discovery:Types, http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes, http://schemas.xmlsoap.org/ws/2005/04/discovery:XAddrs, http://schemas.xmlsoap.org/ws/2005/04/discovery:MetadataVersion");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // An element with no extra attributes or unknown children ends up with null AnyAttr
            // and Any, not empty arrays.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Scopes element: one MatchBy attribute, other attributes, and the text content
        /// split into chunks.
        /// </summary>
        Ion.Framework.Data.ScopesType Read6_ScopesType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)xsiType.Name == (object)id12_ScopesType && (object)xsiType.Namespace == (object)id2_Item))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.ScopesType o;
            o = new Ion.Framework.Data.ScopesType();
            // a_0_0 collects attributes other than MatchBy, and a_0 collects text chunks for Text.
            System.Xml.XmlAttribute[] a_0_0 = null;
            int ca_0_0 = 0;
            string[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                // MatchBy is matched by local name in the namespace held in id14_Item. Its value
                // goes through CollapseWhitespace before it is stored.
                if (!paramsRead[0] && ((object)Reader.LocalName == (object)id13_MatchBy) && ((object)Reader.NamespaceURI == (object)id14_Item))
                {
                    o.MatchBy = CollapseWhitespace(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_0_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_0_0, ca_0_0, typeof(System.Xml.XmlAttribute)); a_0_0[ca_0_0++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0_0, ca_0_0, typeof(System.Xml.XmlAttribute), true);
            // Text is null, not empty, for a Scopes element without text.
            o.Text = (string[])ShrinkArray(a_0, ca_0, typeof(string), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0_0, ca_0_0, typeof(System.Xml.XmlAttribute), true);
                o.Text = (string[])ShrinkArray(a_0, ca_0, typeof(string), true);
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
                    // Child elements are passed to UnknownNode and are not stored. Unlike in the
                    // other types, this content is not kept.
                    UnknownNode((object)o, @"");
                }
                else if (Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)
                {
                    // ReadString joins adjacent text, CDATA and whitespace nodes into one string,
                    // so plain text content gives a single entry. An interleaved element splits
                    // it: text of the form "a<x/>b" gives the two entries "a" and "b".
                    a_0 = (string[])EnsureArrayIndex(a_0, ca_0, typeof(string)); a_0[ca_0++] = CollapseWhitespace(Reader.ReadString());
                }
                else
                    UnknownNode((object)o, @"");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_0_0, ca_0_0, typeof(System.Xml.XmlAttribute), true);
            o.Text = (string[])ShrinkArray(a_0, ca_0, typeof(string), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an EndpointReference element, which holds an address, reference parameters,
        /// metadata and any extension elements.
        /// </summary>
        Ion.Framework.Data.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)xsiType.Name == (object)id15_EndpointReferenceType && (object)xsiType.Namespace == (object)id7_Item))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.EndpointReferenceType o;
            o = new Ion.Framework.Data.EndpointReferenceType();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            // Slots 0 to 2 record whether Address, ReferenceParameters and Metadata have been
            // taken. A second occurrence of one of them goes to Any.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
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
                    if (!paramsRead[0] && ((object)Reader.LocalName == (object)id16_Address) && ((object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        // Address gets its own reader because it carries a text value as well as
                        // open attributes.
                        o.Address = Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)Reader.LocalName == (object)id17_ReferenceParameters) && ((object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        o.ReferenceParameters = Read3_ReferenceParametersType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[2] && ((object)Reader.LocalName == (object)id18_Metadata) && ((object)Reader.NamespaceURI == (object)id7_Item))
                    {
                        o.Metadata = Read4_MetadataType(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // Any child that is not recognised, including a repeated known child, is
                        // kept as an XmlElement.
                        a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement)); a_1[ca_1++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                    UnknownNode((object)o, @"http://schemas.xmlsoap.org/ws/2004/08/addressing:Address, http://schemas.xmlsoap.org/ws/2004/08/addressing:ReferenceParameters, http://schemas.xmlsoap.org/ws/2004/08/addressing:Metadata");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a Metadata element. It has no named children, so each child element goes straight
        /// into Any in document order.
        /// </summary>
        Ion.Framework.Data.MetadataType Read4_MetadataType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)xsiType.Name == (object)id19_MetadataType && (object)xsiType.Namespace == (object)id7_Item))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.MetadataType o;
            o = new Ion.Framework.Data.MetadataType();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            // No named children are matched here, so these flags are never consulted.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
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
                    // Metadata content is kept as raw XML, with no attempt to interpret it.
                    a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement)); a_1[ca_1++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                    UnknownNode((object)o, @"");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads ReferenceParameters the same way Metadata is read: attributes go into AnyAttr and
        /// every child element goes into Any.
        /// </summary>
        Ion.Framework.Data.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)xsiType.Name == (object)id20_ReferenceParametersType && (object)xsiType.Namespace == (object)id7_Item))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.ReferenceParametersType o;
            o = new Ion.Framework.Data.ReferenceParametersType();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute)); a_2[ca_2++] = attr;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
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
                    // The parameters are kept as raw XmlElement nodes, so whatever content a
                    // sender includes is preserved.
                    a_1 = (System.Xml.XmlElement[])EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement)); a_1[ca_1++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                    UnknownNode((object)o, @"");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an Address element. Its text becomes Value, and its non-namespace attributes go
        /// into AnyAttr.
        /// </summary>
        Ion.Framework.Data.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType)
            {
                if (xsiType == null || ((object)xsiType.Name == (object)id21_AttributedURIType && (object)xsiType.Namespace == (object)id7_Item))
                { }
                else
                    throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Framework.Data.AttributedURIType o;
            o = new Ion.Framework.Data.AttributedURIType();
            System.Xml.XmlAttribute[] a_1_0 = null;
            int ca_1_0 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1_0 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute)); a_1_0[ca_1_0++] = attr;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute), true);
                // An empty Address leaves Value at its default and returns only the attributes.
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // Reset on each iteration. Only a text-like node assigns it, and that value is
                // then copied into Value.
                string s21 = null;
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Elements inside Address are passed to UnknownNode and are not stored.
                    UnknownNode((object)o, @"");
                }
                else if (Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)
                {
                    // ReadContentAsString joins adjacent text, CDATA and whitespace nodes into one
                    // string. For example, "u1<x/>u2" sets Value to "u1" and then overwrites it
                    // with "u2", so the last text run is the one kept.
                    s21 = Reader.ReadContentAsString();
                    o.Value = s21;
                }
                else
                    UnknownNode((object)o, @"");
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_1_0, ca_1_0, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Left empty, so this reader registers no callbacks.
        /// </summary>
        protected override void InitCallbacks()
        {
        }

        /// <summary>
        /// Adds every name used by the Read methods to the reader's NameTable and keeps the
        /// instance returned. The reference comparisons above only work when these fields come from
        /// the same reader that is being parsed.
        /// </summary>
        protected override void InitIDs()
        {
            id12_ScopesType = Reader.NameTable.Add(@"ScopesType");
            id10_XAddrs = Reader.NameTable.Add(@"XAddrs");
            id9_Scopes = Reader.NameTable.Add(@"Scopes");
            id16_Address = Reader.NameTable.Add(@"Address");
            id4_ProbeMatch = Reader.NameTable.Add(@"ProbeMatch");
            // This string is the namespace shared by EndpointReference and its Address,
            // ReferenceParameters and Metadata children.
            id7_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            id21_AttributedURIType = Reader.NameTable.Add(@"AttributedUriType");
            id19_MetadataType = Reader.NameTable.Add(@"MetadataType");
            id8_Types = Reader.NameTable.Add(@"Types");
            id5_ProbeMatchType = Reader.NameTable.Add(@"ProbeMatchType");
            // This string is the namespace that MatchBy is matched against in Read6_ScopesType.
            id14_Item = Reader.NameTable.Add(@"");
            id1_ProbeMatches = Reader.NameTable.Add(@"ProbeMatches");
            id3_ProbeMatchesType = Reader.NameTable.Add(@"ProbeMatchesType");
            id20_ReferenceParametersType = Reader.NameTable.Add(@"ReferenceParametersType");
            id13_MatchBy = Reader.NameTable.Add(@"MatchBy");
            id18_Metadata = Reader.NameTable.Add(@"Metadata");
            id6_EndpointReference = Reader.NameTable.Add(@"EndpointReference");
            id11_MetadataVersion = Reader.NameTable.Add(@"MetadataVersion");
            id17_ReferenceParameters = Reader.NameTable.Add(@"ReferenceParameters");
            // This string is the namespace shared by ProbeMatches, ProbeMatch, Types, Scopes,
            // XAddrs and MetadataVersion.
            id2_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            id15_EndpointReferenceType = Reader.NameTable.Add(@"EndpointReferenceType");
        }
    }
}
