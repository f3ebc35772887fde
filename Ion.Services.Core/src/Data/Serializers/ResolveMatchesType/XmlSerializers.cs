/*
 * Turns a ResolveMatches XML element into an Ion.Services.Core.Data.ResolveMatchesType object
 * graph. Read9_ResolveMatches checks the root element and then hands off to a chain of private
 * readers. Each reader builds one object and calls the next reader for its nested elements:
 * ResolveMatches leads to ResolveMatch, which leads to EndpointReference and Scopes, and
 * EndpointReference leads to Address, ReferenceParameters and Metadata. Every reader compares
 * element and attribute names against string fields that InitIDs fills from the reader's name
 * table, so InitIDs has to run before any Read method. Unrecognised attributes and child elements
 * are kept on each object as raw XmlAttribute and XmlElement arrays. ResolveMatchesTypeSerializer
 * and XmlSerializerContract expose this reader, and a matching writer, to XmlSerializer for the
 * single type ResolveMatchesType.
 */
namespace Ion.Services.Core.Data.Serializers.ResolveMatchesType {
    using System;
    using System.Xml.Serialization;
    
    
    public class XmlSerializationReaderResolveMatchesType : System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Each field holds a name or namespace string taken from the reader's name table by
        /// InitIDs. Every Read method compares LocalName and NamespaceURI against these fields, so
        /// until InitIDs runs they are null and no name can match. id2_Item holds the discovery
        /// namespace and id7_Item holds the addressing namespace.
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
        /// Entry point that ResolveMatchesTypeSerializer.Deserialize calls. MoveToContent skips the
        /// declaration, comments and whitespace, so the check sees the first real node. A
        /// ResolveMatches element in the discovery namespace is read into a ResolveMatchesType, and
        /// any other element name throws. If the content is not an element at all, for example at
        /// the end of an empty document, the node goes to UnknownNode and null is returned.
        /// </summary>
        public object Read9_ResolveMatches() {
            object o = null;
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                if (((Reader.LocalName == id1_ResolveMatches) 
                            && (Reader.NamespaceURI == id2_Item))) {
                    // The root is read as neither nullable nor type-checked, so an xsi:nil or
                    // xsi:type on it is not interpreted; it is kept in AnyAttr like any other
                    // non-xmlns attribute.
                    o = Read8_ResolveMatchesType(false, false);
                }
                else {
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // The second argument names the element that was expected, for the unknown-node
                // report.
                UnknownNode(null, @"http://schemas.xmlsoap.org/ws/2005/04/discovery:ResolveMatches");
            }
            return o;
        }
        
        /// <summary>
        /// Builds a ResolveMatchesType from the current ResolveMatches element. The first
        /// ResolveMatch child in the discovery namespace becomes ResolveMatch. Any other child
        /// element, including a second ResolveMatch, is kept whole in Any, and every non-xmlns
        /// attribute is kept in AnyAttr. Every call shown passes false for isNullable and
        /// checkType, so the xsi handling at the top has no effect here.
        /// </summary>
        private Ion.Services.Core.Data.ResolveMatchesType Read8_ResolveMatchesType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            // When checkType is set, an xsi:type naming any type other than ResolveMatchesType in
            // the discovery namespace is rejected. A missing xsi:type is accepted.
            if (((checkType && !(xsiType == null)) 
                        && ((xsiType.Name != id3_ResolveMatchesType) 
                        || (xsiType.Namespace != id2_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            // This can only be true when isNullable was set and the element carried xsi:nil.
            if (isNull) return null;
            Ion.Services.Core.Data.ResolveMatchesType o = new Ion.Services.Core.Data.ResolveMatchesType();
            // a_0 with its count ca_0 buffers the extra child elements, and a_2 with ca_2 buffers
            // the extra attributes. Each count is the number of used slots in its array.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            // One flag per known child, so each known child is taken only once. A repeat falls
            // through to the Any buffer.
            bool[] paramsRead = new bool[3];
            // Walks every attribute of the element. Namespace declarations are left out, and each
            // other attribute is copied as a node into the serializer's Document.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns the buffer, allocated or enlarged if slot ca_2 does
                    // not exist yet, so the write below stays in bounds.
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            // ShrinkArray trims each buffer to its used count. A buffer that was never allocated
            // stays null, so with no extras Any and AnyAttr are null rather than empty arrays.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            // Moves back from the last attribute to the element itself, which IsEmptyElement and
            // ReadStartElement need.
            Reader.MoveToElement();
            // A self-closing element has no end tag, so Skip consumes it and the object is
            // returned with only its attributes. The ReadEndElement further down would have no end
            // tag to read.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            // ReadStartElement steps inside the element. The loop then handles one child node per
            // pass until it reaches the closing tag, or the end of input for a truncated document.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // CheckReaderCount compares these counters on each pass to detect a pass that left the
            // reader where it was. A node that no branch consumes then stops the loop instead of
            // repeating forever.
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (Reader.LocalName == id4_ResolveMatch)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        // The whole ResolveMatch subtree is read by the nested method, and on
                        // return the reader is past its end tag.
                        o.ResolveMatch = Read7_ResolveMatchType(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                        // ReadXmlNode reads the entire element, with its descendants, into an
                        // XmlElement. Unknown children therefore keep their document order within
                        // Any.
                        a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content such as stray text goes to UnknownNode, and the string
                    // names the child this type expects.
                    UnknownNode(((object)(o)), @"http://schemas.xmlsoap.org/ws/2005/04/discovery:ResolveMatch");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Final trim after all children have been read. It replaces the values assigned before
            // the loop with the full collected sets.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            // Consumes the closing tag so the caller's loop resumes at the next sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a ResolveMatchType using the same attribute, empty-element and catch-all handling
        /// as Read8_ResolveMatchesType. The known children, each taken once, are EndpointReference,
        /// Types, Scopes, XAddrs and MetadataVersion. They may appear in any order, because each
        /// pass tests every name not yet read.
        /// </summary>
        private Ion.Services.Core.Data.ResolveMatchType Read7_ResolveMatchType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((xsiType.Name != id5_ResolveMatchType) 
                        || (xsiType.Namespace != id2_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Core.Data.ResolveMatchType o = new Ion.Services.Core.Data.ResolveMatchType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // EndpointReference is the only child matched in the addressing namespace
                    // (id7_Item). The other known children use the discovery namespace (id2_Item).
                    if (((!paramsRead[0] 
                                && (Reader.LocalName == id6_EndpointReference)) 
                                && (Reader.NamespaceURI == id7_Item))) {
                        o.EndpointReference = Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && (Reader.LocalName == id8_Types)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        // Types is stored as the element's raw text, so a list of several names
                        // stays one string and is not split or resolved here. ReadElementString
                        // throws if the element contains child elements.
                        o.Types = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] 
                                && (Reader.LocalName == id9_Scopes)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        // Scopes is parsed into its own object rather than read as a plain string,
                        // so its MatchBy attribute and extra attributes are kept.
                        o.Scopes = Read6_ScopesType(false, false);
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3] 
                                && (Reader.LocalName == id10_XAddrs)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        // XAddrs is likewise kept as one unsplit string.
                        o.XAddrs = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4] 
                                && (Reader.LocalName == id11_MetadataVersion)) 
                                && (Reader.NamespaceURI == id2_Item))) {
                        // The text must be an unsigned 32-bit decimal. "7" gives 7, while "-1",
                        // "4294967296" or an empty element make XmlConvert throw, which aborts the
                        // whole read.
                        o.MetadataVersion = System.Xml.XmlConvert.ToUInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else {
                        // Any other child element, or a second copy of a known child, is kept
                        // whole in Any.
                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                        a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // The list of expected names passed for reporting stray non-element content.
                    UnknownNode(((object)(o)), @"http://schemas.xmlsoap.org/ws/2004/08/addressing:EndpointReference, http://schemas.xmlsoap.org/ws/2005/04/discovery:Types, http://schemas.xmlsoap.org/ws/2005/04/discovery:Scopes, http://schemas.xmlsoap.org/ws/2005/04/discovery:XAddrs, http://schemas.xmlsoap.org/ws/2005/04/discovery:MetadataVersion");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a ScopesType. The MatchBy attribute, in the namespace held by id14_Item, is
        /// passed through CollapseWhitespace into MatchBy, and other non-xmlns attributes go to
        /// AnyAttr. The body is treated as text: each text, CDATA or whitespace run is appended to
        /// Text. Child elements are reported through UnknownNode and are not kept.
        /// </summary>
        private Ion.Services.Core.Data.ScopesType Read6_ScopesType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((xsiType.Name != id12_ScopesType) 
                        || (xsiType.Namespace != id2_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Core.Data.ScopesType o = new Ion.Services.Core.Data.ScopesType();
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            string[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (((!paramsRead[0] 
                            && (Reader.LocalName == id13_MatchBy)) 
                            && (Reader.NamespaceURI == id14_Item))) {
                    // Taken once, and stored after the base class's CollapseWhitespace has
                    // processed it.
                    o.MatchBy = CollapseWhitespace(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_1 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute))));
                    a_1[ca_1++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
            // Text stays null unless at least one text run is read.
            o.Text = ((string[])(ShrinkArray(a_2, ca_2, typeof(string), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
                o.Text = ((string[])(ShrinkArray(a_2, ca_2, typeof(string), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Scopes carries only text, so any nested element is handed to UnknownNode and
                    // is not stored on the object.
                    UnknownNode(((object)(o)), @"");
                }
                else if (((((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace)) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))) {
                    a_2 = ((string[])(EnsureArrayIndex(a_2, ca_2, typeof(string))));
                    // Each ReadString call consumes the text at the reader and advances past it.
                    // Its result, after CollapseWhitespace, becomes a new entry in Text.
                    a_2[ca_2++] = CollapseWhitespace(Reader.ReadString());
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
            o.Text = ((string[])(ShrinkArray(a_2, ca_2, typeof(string), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an EndpointReferenceType. Address, ReferenceParameters and Metadata, all in the
        /// addressing namespace, are each taken once and in any order, and each is read by its own
        /// method. Repeated or unknown children go whole into Any, and non-xmlns attributes go into
        /// AnyAttr.
        /// </summary>
        private Ion.Services.Core.Data.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((xsiType.Name != id15_EndpointReferenceType) 
                        || (xsiType.Namespace != id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Core.Data.EndpointReferenceType o = new Ion.Services.Core.Data.EndpointReferenceType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] 
                                && (Reader.LocalName == id16_Address)) 
                                && (Reader.NamespaceURI == id7_Item))) {
                        // Address is parsed as an AttributedURIType, so its value ends up as a
                        // string in Value and not as a Uri.
                        o.Address = Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] 
                                && (Reader.LocalName == id17_ReferenceParameters)) 
                                && (Reader.NamespaceURI == id7_Item))) {
                        // ReferenceParameters are kept as raw elements inside their own object.
                        o.ReferenceParameters = Read3_ReferenceParametersType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] 
                                && (Reader.LocalName == id18_Metadata)) 
                                && (Reader.NamespaceURI == id7_Item))) {
                        // Metadata is kept in the same raw form.
                        o.Metadata = Read4_MetadataType(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                        a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://schemas.xmlsoap.org/ws/2004/08/addressing:Address, http://schemas.xmlsoap.org/ws/2004/08/addressing:ReferenceParameters, http://schemas.xmlsoap.org/ws/2004/08/addressing:Metadata");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a MetadataType, whose content is open. Every child element goes into Any in
        /// document order, and every non-xmlns attribute goes into AnyAttr. No child is
        /// interpreted, so this method has no paramsRead flags.
        /// </summary>
        private Ion.Services.Core.Data.MetadataType Read4_MetadataType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((xsiType.Name != id19_MetadataType) 
                        || (xsiType.Namespace != id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Core.Data.MetadataType o = new Ion.Services.Core.Data.MetadataType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Every child element is accepted, whatever its name or namespace.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Text or other non-element content inside Metadata is reported and not
                    // stored.
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Same shape as Read4_MetadataType, but produces a ReferenceParametersType. All child
        /// elements are kept verbatim in Any and all non-xmlns attributes in AnyAttr.
        /// </summary>
        private Ion.Services.Core.Data.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((xsiType.Name != id20_ReferenceParametersType) 
                        || (xsiType.Namespace != id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Core.Data.ReferenceParametersType o = new Ion.Services.Core.Data.ReferenceParametersType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    // Each parameter element is stored whole, with its descendants and attributes.
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an AttributedURIType from the element's text content and its extra attributes.
        /// Child elements are passed to UnknownNode and dropped. The text is not checked as a URI
        /// here.
        /// </summary>
        private Ion.Services.Core.Data.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (((checkType && !(xsiType == null)) 
                        && ((xsiType.Name != id21_AttributedURIType) 
                        || (xsiType.Namespace != id7_Item)))) {
                throw CreateUnknownTypeException(xsiType);
            }
            if (isNull) return null;
            Ion.Services.Core.Data.AttributedURIType o = new Ion.Services.Core.Data.AttributedURIType();
            System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_1 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlAttribute))));
                    a_1[ca_1++] = attr;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // s12 is reset on every pass, so Value holds what the latest text pass read. For
                // ordinary content a single pass reads the whole text.
                string s12 = null;
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), @"");
                }
                else if ((((((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace)) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)) 
                            && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                    // The true argument asks the base ReadString to trim the text, so " urn:a " is
                    // stored as "urn:a".
                    s12 = ReadString(s12, true);
                    o.Value = s12;
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                // Same stall check as in the other loops.
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Nothing is registered here, because the Read methods call one another directly.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace this reader compares to the reader's name table and stores
        /// the returned instances in the fields. The comparisons in the Read methods then match
        /// whenever the text matches. The order of the Add calls does not matter.
        /// </summary>
        protected override void InitIDs() {
            id12_ScopesType = Reader.NameTable.Add(@"ScopesType");
            id10_XAddrs = Reader.NameTable.Add(@"XAddrs");
            id9_Scopes = Reader.NameTable.Add(@"Scopes");
            id16_Address = Reader.NameTable.Add(@"Address");
            id7_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            id21_AttributedURIType = Reader.NameTable.Add(@"AttributedURIType");
            id8_Types = Reader.NameTable.Add(@"Types");
            id18_Metadata = Reader.NameTable.Add(@"Metadata");
            // Used only as the namespace in the MatchBy attribute test in Read6_ScopesType.
            id14_Item = Reader.NameTable.Add(@"");
            id5_ResolveMatchType = Reader.NameTable.Add(@"ResolveMatchType");
            id3_ResolveMatchesType = Reader.NameTable.Add(@"ResolveMatchesType");
            id19_MetadataType = Reader.NameTable.Add(@"MetadataType");
            id20_ReferenceParametersType = Reader.NameTable.Add(@"ReferenceParametersType");
            id4_ResolveMatch = Reader.NameTable.Add(@"ResolveMatch");
            id13_MatchBy = Reader.NameTable.Add(@"MatchBy");
            id1_ResolveMatches = Reader.NameTable.Add(@"ResolveMatches");
            id6_EndpointReference = Reader.NameTable.Add(@"EndpointReference");
            id11_MetadataVersion = Reader.NameTable.Add(@"MetadataVersion");
            id17_ReferenceParameters = Reader.NameTable.Add(@"ReferenceParameters");
            id2_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            id15_EndpointReferenceType = Reader.NameTable.Add(@"EndpointReferenceType");
        }
    }
    
    /// <summary>
    /// Base of the typed serializer. It pairs this reader with the matching writer so that
    /// XmlSerializer creates them through these overrides.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// Creates a fresh reader each time, so its id fields are never shared between calls.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderResolveMatchesType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterResolveMatchesType();
        }
    }
    
    /// <summary>
    /// XmlSerializer for ResolveMatchesType, rooted at a ResolveMatches element in the discovery
    /// namespace.
    /// </summary>
    public sealed class ResolveMatchesTypeSerializer : XmlSerializer1 {
        
        /// <summary>
        /// True only when IsStartElement, after moving to content, finds a ResolveMatches start
        /// element in the discovery namespace. Any other root returns false.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"ResolveMatches", @"http://schemas.xmlsoap.org/ws/2005/04/discovery");
        }

        /// <summary>
        /// The cast assumes the writer came from CreateWriter; any other writer type throws
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterResolveMatchesType)(writer)).Write9_ResolveMatches(objectToSerialize);
        }

        /// <summary>
        /// The same assumption holds for the reader, which CreateReader supplies.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderResolveMatchesType)(reader)).Read9_ResolveMatches();
        }
    }
    
    /// <summary>
    /// Lets XmlSerializer look up the read entry point, the write entry point and the serializer
    /// for ResolveMatchesType through three tables built on first use.
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        /// <summary>
        /// The three tables start null and are filled on first access through their properties.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;

        /// <summary>
        /// Each access returns a new reader instance; nothing is cached.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderResolveMatchesType();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterResolveMatchesType();
            }
        }
        
        /// <summary>
        /// Maps the mapping key to the name of the reader's entry method. The table is built in a
        /// local and stored only if the field is still null. Without a lock, two threads may both
        /// build a table and either may be returned, since both hold the same single entry.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // The same key string appears in WriteMethods and TypedSerializers, and the
                    // three entries describe one mapping.
                    _tmp["Ion.Services.Core.Data.ResolveMatchesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:ResolveMatches:False:"] = "Read9_ResolveMatches";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods {
            get {
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Names the writer's entry method, Write9_ResolveMatches, which Serialize also
                    // calls directly.
                    _tmp["Ion.Services.Core.Data.ResolveMatchesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:ResolveMatches:False:"] = "Write9_ResolveMatches";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Holds one ResolveMatchesTypeSerializer instance, reused by every caller that
                    // reads the table once it is stored.
                    _tmp.Add("Ion.Services.Core.Data.ResolveMatchesType:http://schemas.xmlsoap.org/ws/2005/04/discovery:ResolveMatches:False:", new ResolveMatchesTypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Matches the exact type only, so a type derived from ResolveMatchesType returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.ResolveMatchesType))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new serializer per call for ResolveMatchesType, and null for any other type,
        /// including derived types.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(Ion.Services.Core.Data.ResolveMatchesType))) {
                return new ResolveMatchesTypeSerializer();
            }
            return null;
        }
    }
}
