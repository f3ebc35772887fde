/*
 * Reads a ResolveMatches XML element from the base reader into Ion.Framework.Data objects by
 * recursive descent. Read9_ResolveMatches checks the root element and calls
 * Read8_ResolveMatchesType, which calls Read7_ResolveMatchType; that calls
 * Read5_EndpointReferenceType (itself using Read2, Read3 and Read4) and Read6_ScopesType. Every
 * Read method compares names against the string fields that InitIDs fills from the reader's
 * NameTable, so InitIDs must run before any reading. Each Read method gathers unrecognized
 * attributes into AnyAttr. All except Read6 and Read2 gather unrecognized child elements into Any,
 * so unknown content is kept rather than lost.
 */
namespace Ion.Framework.UnitDiscovery.Serializers.ResolveMatchesType {
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using Ion.Framework.Data;
    
    
    public class XmlSerializationReaderResolveMatchesType : System.Xml.Serialization.XmlSerializationReader {

        /// <summary>
        /// Atomized names and namespace URIs, set once by InitIDs from Reader.NameTable. The Read
        /// methods compare Reader.LocalName and Reader.NamespaceURI to these by reference, which
        /// only works because the reader hands back strings atomized in that same table.
        /// </summary>
        private string id12_ScopesType;

        private string id10_XAddrs;

        private string id9_Scopes;

        private string id16_Address;

        private string id7_Item;

        private string id21_AttributedURIType;

        private string id8_Types;

        private string id18_Metadata;

        private string id14_Item;

        private string id5_ResolveMatchType;

        private string id3_ResolveMatchesType;

        private string id19_MetadataType;

        private string id20_ReferenceParametersType;

        private string id4_ResolveMatch;

        private string id13_MatchBy;

        private string id1_ResolveMatches;

        private string id6_EndpointReference;

        private string id11_MetadataVersion;

        private string id17_ReferenceParameters;

        private string id2_Item;

        private string id15_EndpointReferenceType;

        /// <summary>
        /// Entry point for one document: returns a ResolveMatchesType boxed as object, or null when
        /// the reader is not positioned on an element once content is reached.
        /// </summary>
        public object Read9_ResolveMatches() {
            object o = null;
            // Skips whitespace, comments and processing instructions so the node test below sees
            // the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference comparison is enough because both sides come from the same NameTable;
                // a root with the right local name but a different namespace fails this test.
                if (((object)(Reader.LocalName) == (object)(this.id1_ResolveMatches) && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read8_ResolveMatchesType(false, false);
                }
                else {
                    // An element that is not ResolveMatches in the discovery namespace stops the
                    // read with an exception instead of being skipped.
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node, such as end of input, goes to the base class's unknown-node
                // handling with no target object, and o stays null.
                UnknownNode(((object)(null)), "http://schemas.xmlsoap.org/ws/2005/04/discovery:ResolveMatches");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds a ResolveMatchesType from the current element: attributes go to AnyAttr, the
        /// first ResolveMatch child goes to ResolveMatch, and any other child element goes to Any.
        /// Every call in this class passes false for both flags, so the nil and xsi:type checks
        /// below are skipped on these paths.
        /// </summary>
        private Ion.Framework.Data.ResolveMatchesType Read8_ResolveMatchesType(bool isNullable, bool checkType) {
            // The xsi:type name is only read when checkType is set; otherwise xsiType stays null
            // and the type check cannot throw.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType)
            {
                if (xsiType != null)
                {
                    // A declared xsi:type is accepted only when both name and namespace match this
                    // type's atoms; any other value throws.
                    if ((object)xsiType.Name != (object)id3_ResolveMatchesType || (object)xsiType.Namespace != (object)id2_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }
            // A nil element yields null only after the type check, so a mismatched xsi:type throws
            // even on a nil element.
            if (isNull) return null;
            Ion.Framework.Data.ResolveMatchesType o = new Ion.Framework.Data.ResolveMatchesType();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            // One flag per known member; only slot 0 (ResolveMatch) is used here, and once set it
            // sends any later ResolveMatch element to Any.
            bool[] paramsRead = new bool[3];
            // Walks every attribute on the start tag; namespace declarations are skipped, and each
            // other attribute becomes an XmlAttribute owned by the base class's Document.
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    // ReadNode builds the attribute node from the reader's current attribute
                    // position, which is why this runs before MoveToElement.
                    System.Xml.XmlAttribute anyAttribute = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttribute);
                    // EnsureArrayIndex grows a_3 when ca_3 reaches its length, then the attribute
                    // is stored and the count advanced; a_3 and ca_3 always move together.
                    a_3 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute));a_3[ca_3++] = anyAttribute;
                }
            }
            // Both arrays are trimmed to their counts before the empty-element test, so an element
            // with no content still returns with its attributes.
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            // Returns the reader from the last attribute to the element node; IsEmptyElement and
            // ReadStartElement need that position.
            Reader.MoveToElement();
            // A self-closing element has no children or end tag, so Skip moves past it and the
            // object returns with only attributes filled.
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
                return o;
            }
            // Consumes the start tag; MoveToContent then lands on the first child element, text or
            // end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // readerCount and whileIterations0 feed CheckReaderCount, which detects a loop pass
            // that leaves the reader where it was.
            int readerCount = base.ReaderCount;
            // Stops at this element's end tag, or at None when input ends early; in the latter
            // case ReadEndElement below fails.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Example: with two ResolveMatch children, the first fills o.ResolveMatch and
                    // sets paramsRead[0], and the second falls to the else branch and is kept as
                    // an XmlElement in Any.
                    if (((!paramsRead[0]) && ((object)Reader.LocalName == (object)id4_ResolveMatch && (object)Reader.NamespaceURI == (object)id2_Item)))
                    {
                        o.ResolveMatch = Read7_ResolveMatchType(false, false);
                        paramsRead[0] = true;
                    }
                    else
                    {
                        // Capture custom Type elements and add them to the anyElement array.
                        // This allows other types to be decoded.
                        a_2 = (System.Xml.XmlElement[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement));
                        // ReadXmlNode reads the whole child subtree as one node and leaves the
                        // reader after its end tag.
                        a_2[ca_2++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Text and other non-element content under ResolveMatches is passed to the
                    // unknown-node handling, which moves past it.
                    UnknownNode(o, "http://schemas.xmlsoap.org/ws/2005/04/discovery:ResolveMatch");
                }
                Reader.MoveToContent();
                // Must follow MoveToContent so each pass is measured after the reader has moved.
                CheckReaderCount(ref whileIterations0, ref readerCount);
            }
            // Arrays are trimmed again because children may have added elements to a_2 since the
            // first assignment.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true);
            // Consumes the closing tag so the caller's loop resumes at the next sibling.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a ResolveMatchType; children may come in any order since each is tested in turn,
        /// and each known member is taken at most once, with repeats and unknown elements collected
        /// into Any.
        /// </summary>
        private Ion.Framework.Data.ResolveMatchType Read7_ResolveMatchType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType)
            {
                if (xsiType != null)
                {
                    if ((object)xsiType.Name != (object)id5_ResolveMatchType || (object)xsiType.Namespace != (object)id2_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }

            if (isNull) return null;
            Ion.Framework.Data.ResolveMatchType o = new Ion.Framework.Data.ResolveMatchType();
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            // Seven flags are allocated, but only slots 0 to 4 are set, for EndpointReference,
            // Types, Scopes, XAddrs and MetadataVersion.
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttribute);
                    a_5 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute));a_5[ca_5++] = anyAttribute;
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
            int readerCount = base.ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // EndpointReference is matched in the namespace held by id7_Item, while the
                    // other members below use id2_Item, so an EndpointReference in the discovery
                    // namespace ends up in Any.
                    if (((!paramsRead[0]) && ((object)Reader.LocalName == (object)id6_EndpointReference && (object)Reader.NamespaceURI == (object)id7_Item)))
                    {
                        o.EndpointReference = Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1]) && ((object)Reader.LocalName == (object)id8_Types && (object)Reader.NamespaceURI == (object)id2_Item)))
                    {
                        // Types and XAddrs are kept as the raw element text; no splitting into
                        // separate values happens here.
                        o.Types = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2]) && ((object)Reader.LocalName == (object)id9_Scopes && (object)Reader.NamespaceURI == (object)id2_Item)))
                    {
                        o.Scopes = Read6_ScopesType(false, false);
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3]) && ((object)Reader.LocalName == (object)id10_XAddrs && (object)Reader.NamespaceURI == (object)id2_Item)))
                    {
                        o.XAddrs = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4]) && ((object)Reader.LocalName == (object)id11_MetadataVersion && (object)Reader.NamespaceURI == (object)id2_Item)))
                    {
                        // Parsed with XmlConvert.ToUInt32: text "42" gives 42, while "-1",
                        // "4294967296" or non-numeric text throws, ending the whole read.
                        o.MetadataVersion = System.Xml.XmlConvert.ToUInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else
                    {
                        // Unrecognized or repeated children are kept whole as XmlElement nodes, so
                        // callers can decode extension elements themselves.
                        a_4 = (System.Xml.XmlElement[])EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement));
                        a_4[ca_4++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // The string lists the members this method recognizes; it goes to the
                    // unknown-node handling for non-element content such as stray text.
                    UnknownNode(o, "http://schemas.xmlsoap.org/ws/2004/08/addressing:EndpointReference, http://schemas.xmlsoap.org/ws/2005/04/discovery:Types, http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes, http://schemas.xmlsoap.org/ws/2005/04/discovery:XAddrs, http://schemas.xmlsoap.org/ws/2005/04/discovery:MetadataVersion");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount);
            }
            // Arrays are trimmed once more after the loop; the earlier assignments only covered
            // the self-closing case.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a ScopesType: the MatchBy attribute goes to MatchBy, other attributes to AnyAttr,
        /// and each run of text content to an entry of Text. Child elements are not kept.
        /// </summary>
        private Ion.Framework.Data.ScopesType Read6_ScopesType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType)
            {
                if (xsiType != null)
                {
                    if ((object)xsiType.Name != (object)id12_ScopesType || (object)xsiType.Namespace != (object)id2_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }

            if (isNull) return null;
            Ion.Framework.Data.ScopesType o = new Ion.Framework.Data.ScopesType();
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            string[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute())
            {
                // MatchBy is recognized only in the namespace held by id14_Item and only once; a
                // second match falls through to AnyAttr.
                if (!paramsRead[0] && ((object)Reader.LocalName == (object)id13_MatchBy && (object)Reader.NamespaceURI == (object)id14_Item))
                {
                    // CollapseWhitespace is applied to the attribute value before storing it.
                    o.MatchBy = CollapseWhitespace(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttribute);
                    a_2 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute));a_2[ca_2++] = anyAttribute;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            // Text is trimmed to its count here, before content is read, so a self-closing Scopes
            // element returns with Text built from no entries.
            o.Text = (string[])ShrinkArray(a_1, ca_1, typeof(string), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
                o.Text = (string[])ShrinkArray(a_1, ca_1, typeof(string), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount = base.ReaderCount;
            // Text, CDATA and whitespace nodes add to a_1; elements and other node kinds go to the
            // unknown-node handling and are not stored.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    UnknownNode(o, "");
                }
                else if ((Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))
                {
                    // ReadString reads the text run and advances the reader; each run read this
                    // way becomes one Text entry after CollapseWhitespace.
                    a_1 = (string[])EnsureArrayIndex(a_1, ca_1, typeof(string)); a_1[ca_1++] = CollapseWhitespace(Reader.ReadString());
                }
                else
                {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true);
            o.Text = (string[])ShrinkArray(a_1, ca_1, typeof(string), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds an EndpointReferenceType from Address, ReferenceParameters and Metadata children
        /// in the namespace held by id7_Item, keeping anything else in Any.
        /// </summary>
        private Ion.Framework.Data.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType)
            {
                if (xsiType != null)
                {
                    if ((object)xsiType.Name != (object)id15_EndpointReferenceType || (object)xsiType.Namespace != (object)id7_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }

            if (isNull) return null;
            Ion.Framework.Data.EndpointReferenceType o = new Ion.Framework.Data.EndpointReferenceType();
            System.Xml.XmlElement[] a_7 = null;
            int ca_7 = 0;
            System.Xml.XmlAttribute[] a_8 = null;
            int ca_8 = 0;
            // Five flags are allocated but only slots 0 to 2 are used, one each for Address,
            // ReferenceParameters and Metadata.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttribute);
                    a_8 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_8, ca_8, typeof(System.Xml.XmlAttribute));a_8[ca_8++] = anyAttribute;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount = base.ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Each known child is read by its own Read method, which consumes that child
                    // up to and including its end tag.
                    if (((!paramsRead[0]) && ((object)Reader.LocalName == (object)id16_Address && (object)Reader.NamespaceURI == (object)id7_Item)))
                    {
                        o.Address = Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1]) && ((object)Reader.LocalName == (object)id17_ReferenceParameters && (object)Reader.NamespaceURI == (object)id7_Item)))
                    {
                        o.ReferenceParameters = Read3_ReferenceParametersType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2]) && ((object)Reader.LocalName == (object)id18_Metadata && (object)Reader.NamespaceURI == (object)id7_Item)))
                    {
                        o.Metadata = Read4_MetadataType(false, false);
                        paramsRead[2] = true;
                    }
                    else
                    {
                        // A second Address, ReferenceParameters or Metadata child is stored here,
                        // because its flag is already set.
                        a_7 = (System.Xml.XmlElement[])EnsureArrayIndex(a_7, ca_7, typeof(System.Xml.XmlElement));
                        a_7[ca_7++] = (System.Xml.XmlElement)ReadXmlNode(false);
                    }
                }
                else
                {
                    // Lists the three recognized members; reached for non-element content such as
                    // text directly inside the endpoint reference.
                    UnknownNode(o, "http://schemas.xmlsoap.org/ws/2004/08/addressing:Address, http://schemas.xmlsoap.org/ws/2004/08/addressing:ReferenceParameters, http://schemas.xmlsoap.org/ws/2004/08/addressing:Metadata");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_8, ca_8, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_7, ca_7, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a MetadataType by keeping every child element in Any and every non-namespace
        /// attribute in AnyAttr; no child is mapped to a typed member.
        /// </summary>
        private Ion.Framework.Data.MetadataType Read4_MetadataType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType)
            {
                if (xsiType != null)
                {
                    if ((object)xsiType.Name != (object)id19_MetadataType || (object)xsiType.Namespace != (object)id7_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }

            if (isNull) return null;
            Ion.Framework.Data.MetadataType o = new Ion.Framework.Data.MetadataType();
            System.Xml.XmlElement[] a_10 = null;
            int ca_10 = 0;
            System.Xml.XmlAttribute[] a_11 = null;
            int ca_11 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttribute);
                    a_11 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_11, ca_11, typeof(System.Xml.XmlAttribute));a_11[ca_11++] = anyAttribute;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_10, ca_10, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_10, ca_10, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount = base.ReaderCount;
            // The loop has no named members to match, so paramsRead is never consulted here.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Each child element, whatever its name, is read whole and appended to a_10.
                    a_10 = (System.Xml.XmlElement[])EnsureArrayIndex(a_10, ca_10, typeof(System.Xml.XmlElement));
                    a_10[ca_10++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    // Text and other non-element content is not stored.
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_11, ca_11, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_10, ca_10, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds a ReferenceParametersType the same way as Read4_MetadataType: every child element
        /// goes to Any and every non-namespace attribute to AnyAttr.
        /// </summary>
        private Ion.Framework.Data.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType)
            {
                if (xsiType != null)
                {
                    if ((object)xsiType.Name != (object)id20_ReferenceParametersType || (object)xsiType.Namespace != (object)id7_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }

            if (isNull) return null;
            Ion.Framework.Data.ReferenceParametersType o = new Ion.Framework.Data.ReferenceParametersType();
            System.Xml.XmlElement[] a_13 = null;
            int ca_13 = 0;
            System.Xml.XmlAttribute[] a_14 = null;
            int ca_14 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttribute);
                    a_14 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_14, ca_14, typeof(System.Xml.XmlAttribute));a_14[ca_14++] = anyAttribute;
                }
            }
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlElement), true);
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
                o.Any = (System.Xml.XmlElement[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlElement), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount = base.ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // All child elements are kept in order of appearance; an element with no children
                // leaves the buffer empty.
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    a_13 = (System.Xml.XmlElement[])EnsureArrayIndex(a_13, ca_13, typeof(System.Xml.XmlElement));
                    a_13[ca_13++] = (System.Xml.XmlElement)ReadXmlNode(false);
                }
                else
                {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount);
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_14, ca_14, typeof(System.Xml.XmlAttribute), true);
            o.Any = (System.Xml.XmlElement[])ShrinkArray(a_13, ca_13, typeof(System.Xml.XmlElement), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Builds an AttributedURIType whose Value is the element's text content and whose AnyAttr
        /// holds the non-namespace attributes; child elements are not kept.
        /// </summary>
        private Ion.Framework.Data.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();

            if (checkType)
            {
                if (xsiType != null)
                {
                    if ((object)xsiType.Name != (object)id21_AttributedURIType || (object)xsiType.Namespace != (object)id7_Item)
                    {
                        throw CreateUnknownTypeException(xsiType);
                    }
                }
            }

            if (isNull) return null;
            Ion.Framework.Data.AttributedURIType o = new Ion.Framework.Data.AttributedURIType();
            System.Xml.XmlAttribute[] a_16 = null;
            int ca_16 = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute())
            {
                if (!IsXmlnsAttribute(Reader.Name))
                {
                    System.Xml.XmlAttribute anyAttribute = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(anyAttribute);
                    a_16 = (System.Xml.XmlAttribute[])EnsureArrayIndex(a_16, ca_16, typeof(System.Xml.XmlAttribute));a_16[ca_16++] = anyAttribute;
                }
            }
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_16, ca_16, typeof(System.Xml.XmlAttribute), true);
            Reader.MoveToElement();
            if (Reader.IsEmptyElement)
            {
                Reader.Skip();
                o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_16, ca_16, typeof(System.Xml.XmlAttribute), true);
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount = base.ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None)
            {
                // Reset on each pass; it is only read in the text branch, right after it is set.
                string s16 = null;
                if (Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    UnknownNode(o, "");
                }
                else if ((Reader.NodeType == System.Xml.XmlNodeType.Text || Reader.NodeType == System.Xml.XmlNodeType.CDATA || Reader.NodeType == System.Xml.XmlNodeType.Whitespace || Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))
                {
                    // ReadContentAsString reads the text content and advances; each pass
                    // overwrites Value, so only the last text read is kept.
                    s16 = Reader.ReadContentAsString(); o.Value = s16;
                }
                else
                {
                    UnknownNode(o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount);
            }
            // No Any array exists for this type, so only AnyAttr is trimmed before the end tag is
            // consumed.
            o.AnyAttr = (System.Xml.XmlAttribute[])ShrinkArray(a_16, ca_16, typeof(System.Xml.XmlAttribute), true);
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Registers no callbacks, so no id or href fix-up work is done after reading.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Fills every id field with the NameTable's atom for its string; this must run against the
        /// same reader used for reading, or the reference comparisons in the Read methods never
        /// match.
        /// </summary>
        protected override void InitIDs() {
            this.id12_ScopesType = Reader.NameTable.Add("ScopesType");
            this.id10_XAddrs = Reader.NameTable.Add("XAddrs");
            this.id9_Scopes = Reader.NameTable.Add("Scopes");
            this.id16_Address = Reader.NameTable.Add("Address");
            // This atom is the namespace used for EndpointReference and its Address,
            // ReferenceParameters and Metadata children and for their xsi:type checks.
            this.id7_Item = Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
            this.id21_AttributedURIType = Reader.NameTable.Add("AttributedUriType");
            this.id8_Types = Reader.NameTable.Add("Types");
            this.id18_Metadata = Reader.NameTable.Add("Metadata");
            this.id14_Item = Reader.NameTable.Add("");
            this.id5_ResolveMatchType = Reader.NameTable.Add("ResolveMatchType");
            this.id3_ResolveMatchesType = Reader.NameTable.Add("ResolveMatchesType");
            this.id19_MetadataType = Reader.NameTable.Add("MetadataType");
            this.id20_ReferenceParametersType = Reader.NameTable.Add("ReferenceParametersType");
            this.id4_ResolveMatch = Reader.NameTable.Add("ResolveMatch");
            this.id13_MatchBy = Reader.NameTable.Add("MatchBy");
            this.id1_ResolveMatches = Reader.NameTable.Add("ResolveMatches");
            this.id6_EndpointReference = Reader.NameTable.Add("EndpointReference");
            this.id11_MetadataVersion = Reader.NameTable.Add("MetadataVersion");
            this.id17_ReferenceParameters = Reader.NameTable.Add("ReferenceParameters");
            // This atom is the namespace for ResolveMatches, ResolveMatch, Types, Scopes, XAddrs
            // and MetadataVersion, and for the ResolveMatchesType, ResolveMatchType and ScopesType
            // xsi:type checks.
            this.id2_Item = Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2005/04/discovery");
            this.id15_EndpointReferenceType = Reader.NameTable.Add("EndpointReferenceType");
        }
    }
}
