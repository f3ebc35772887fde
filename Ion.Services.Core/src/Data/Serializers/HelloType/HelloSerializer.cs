/*
 * Parses a WS-Discovery-style Hello element from an XmlReader into a HelloType object graph, and
 * writes a MetadataType back out as XML. XmlSerializationReaderHelloType does the parsing:
 * Read8_Hello checks the root element and calls Read7_HelloType, which descends into
 * Read5_EndpointReferenceType, Read6_ScopesType and the smaller readers. Each reader keeps known
 * children in typed properties and keeps every unmatched attribute and element in Any/AnyAttr
 * arrays. HelloTypeSerializer and XmlSerializerContract connect these readers to XmlSerializer, so
 * that Deserialize ends up in Read8_Hello. The second namespace holds a writer that emits a
 * MetadataType with its stored attributes and elements.
 */
namespace Ion.Services.Core.Data.Serializers.HelloType
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Core.Data;
    
    
    /// <remarks/>
    public class XmlSerializationReaderHelloType : System.Xml.Serialization.XmlSerializationReader
    {
        /// <summary>
        /// Each idN field holds the NameTable-atomized copy of one element, type or namespace name,
        /// set in InitIDs. The Read methods compare reader names against these fields by reference
        /// only, so InitIDs must fill them from this same Reader's NameTable before any Read method
        /// runs.
        /// </summary>
        private string id10_ScopesType;
        private string id3_HelloType;
        private string id5_Item;
        private string id7_Scopes;
        private string id14_Address;
        private string id1_Hello;
        private string id8_XAddrs;
        private string id19_AttributedURIType;
        private string id6_Types;
        private string id12_Item;
        private string id15_ReferenceParameters;
        private string id17_MetadataType;
        private string id18_ReferenceParametersType;
        private string id11_MatchBy;
        private string id16_Metadata;
        private string id4_EndpointReference;
        private string id9_MetadataVersion;
        private string id2_Item;
        private string id13_EndpointReferenceType;
        
        /// <summary>
        /// Entry point for deserialization, returning a boxed HelloType. It returns null only when
        /// the reader is not on an element, and it throws when the element has the wrong name or
        /// namespace.
        /// </summary>
        public object Read8_Hello()
        {
            object o = null;
            // Skips comments, processing instructions and plain whitespace, so the checks below
            // see the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element))
            {
                // Reference comparison is correct here only because the reader's NameTable returns
                // the same string instance that InitIDs stored in id1_Hello and id2_Item.
                if ((((object)(Reader.LocalName) == (object)(this.id1_Hello)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))))
                {
                    o = this.Read7_HelloType(false, false);
                }
                else
                {
                    // An element with any other name or namespace is rejected outright, not
                    // skipped.
                    throw this.CreateUnknownNodeException();
                }
            }
            else
            {
                // Reached when the reader is at an end element or at the end of input; the node
                // goes to unknown-node handling and the method returns null.
                UnknownNode(null, "http://schemas.xmlsoap.org/ws/2005/04/discovery:Hello");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds a HelloType from the current element. It copies known children into their
        /// properties and stores everything else in Any and AnyAttr. Every call in this file passes
        /// false for both flags, so the xsi:type check and the nil check are inactive on those
        /// paths.
        /// </summary>
        private global::Ion.Services.Core.Data.HelloType Read7_HelloType(bool isNullable, bool checkType)
        {
            // With checkType set, a present xsi:type must name HelloType in the id2_Item
            // namespace, or the method throws.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull =false;
            if (isNullable)
            {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)xsiType.Name != (object)id3_HelloType) 
                        || ((object)xsiType.Namespace != (object)id2_Item))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            // A nil element yields null before any attributes or children are consumed.
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.HelloType o;
            o = new global::Ion.Services.Core.Data.HelloType();
            // a_9 collects unmatched child elements and a_15 collects attributes. Each ca_ counter
            // is both the next free index and the final length.
            System.Xml.XmlElement[] a_9 = null;
            int ca_9 = 0;
            System.Xml.XmlAttribute[] a_15 = null;
            int ca_15 = 0;
            bool[] paramsRead = new bool[7];
            // Walks every attribute. xmlns declarations are dropped, and each other attribute is
            // turned into an XmlAttribute node and appended to a_15.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr1);
                    // EnsureArrayIndex returns a larger copy when ca_15 reaches the array length.
                    // With three attributes, the counter ends at 3 and ShrinkArray later trims the
                    // array to exactly 3 entries.
                    a_15 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_15, ca_15, typeof(System.Xml.XmlAttribute))));
                    a_15[ca_15++] = attr1;
                }
            }
            // Assigning here gives the object its attribute array even if the empty-element branch
            // returns early.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlAttribute), true)));
            // Moves back from the last attribute to the element itself, so IsEmptyElement reports
            // on the element.
            Reader.MoveToElement();
            // A self-closing element has no children and no end tag. Skip consumes it and the
            // method returns without calling ReadEndElement.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            // Consumes the start tag so the loop below starts on the first child node.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            // The counters let CheckReaderCount detect a pass in which the reader did not move,
            // which would otherwise loop forever.
            int readerCount3 = ReaderCount;
            // Loops until the parent's end tag. A reader state of None, meaning input ran out,
            // also ends the loop, and ReadEndElement then handles what remains.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // paramsRead makes each known child count once. If two EndpointReference
                    // children appear, the first fills o.EndpointReference and the second fails
                    // this test and lands in a_9 with the other unmatched elements.
                    if (((!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id4_EndpointReference))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) {
                        o.EndpointReference = this.Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id6_Types))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // ReadElementString reads the element's text content and advances past its
                        // end tag; Types is kept as a single string.
                        o.Types = Reader.ReadElementString();
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] && ((object)(Reader.LocalName) == (object)(this.id7_Scopes))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // Scopes is parsed into its own object so that its MatchBy attribute and
                        // its text parts are both kept.
                        o.Scopes = this.Read6_ScopesType(false, false);
                        paramsRead[2] = true;
                    }
                    else if (((!paramsRead[3] && ((object)(Reader.LocalName) == (object)(this.id8_XAddrs))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.XAddrs = Reader.ReadElementString();
                        paramsRead[3] = true;
                    }
                    else if (((!paramsRead[4] && ((object)(Reader.LocalName) == (object)(this.id9_MetadataVersion))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // The text must parse as an unsigned 32-bit integer. A value such as "-1"
                        // or "abc" makes XmlConvert throw, and that aborts the whole Hello read.
                        o.MetadataVersion = System.Xml.XmlConvert.ToUInt32(Reader.ReadElementString());
                        paramsRead[4] = true;
                    }
                    else {
                        // Any element that is not a first-seen known child, including one from
                        // another namespace, is read as an XmlElement and kept in order.
                        a_9 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_9, ca_9, typeof(System.Xml.XmlElement))));
                        a_9[ca_9++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Text, CDATA or significant whitespace between children is skipped; the
                    // string only lists the expected element names for the unknown-node report.
                    UnknownNode(((object)(o)), "http://schemas.xmlsoap.org/ws/2004/08/addressing:EndpointReference, http://s" +
                                "chemas.xmlsoap.org/ws/2005/04/discovery:Types, http://schemas.xmlsoap.org/ws/2" +
                                "005/04/discovery:Scopes, http://schemas.xmlsoap.org/ws/2005/04/discovery:XAddrs" +
                                ", http://schemas.xmlsoap.org/ws/2005/04/discovery:MetadataVersion");
                }
                // Advances past comments and insignificant whitespace before the next loop test.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Sets the final, trimmed arrays after all children are read.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_15, ca_15, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_9, ca_9, typeof(System.Xml.XmlElement), true)));
            // Consumes the parent's end tag, leaving the reader on the node after Hello.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Scopes element. Its MatchBy attribute becomes a property, its text content is
        /// collected as strings in Text, and child elements are skipped, not stored.
        /// </summary>
        private global::Ion.Services.Core.Data.ScopesType Read6_ScopesType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull =false;
            if (isNullable)
            {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)xsiType.Name != (object)id10_ScopesType) 
                        || ((object)xsiType.Namespace != (object)id2_Item))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.ScopesType o;
            o = new global::Ion.Services.Core.Data.ScopesType();
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            string[] a_3 = null;
            int ca_3 = 0;
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                // MatchBy is taken only once and only when its namespace matches id12_Item. A
                // second MatchBy, or one in another namespace, is stored in AnyAttr instead.
                if ((!paramsRead[0] 
                            && ((object)(Reader.LocalName) == (object)(this.id11_MatchBy)))
                            && ((object)(Reader.NamespaceURI) == (object)(this.id12_Item))) {
                    // The attribute value passes through CollapseWhitespace before it is stored.
                    o.MatchBy = CollapseWhitespace(Reader.Value);
                    paramsRead[0] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr1);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr1;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            o.Text = ((string[])(ShrinkArray(a_3, ca_3, typeof(string), true)));
            Reader.MoveToElement();
            // For a self-closing Scopes, Text stays as ShrinkArray leaves it for zero entries, and
            // only attributes are kept.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                o.Text = ((string[])(ShrinkArray(a_3, ca_3, typeof(string), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Child elements have no place in ScopesType, so they are skipped through
                // unknown-node handling and lost.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else if (((((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace)) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))) {
                    // Each text-like run is appended as its own entry. Text interrupted by a
                    // comment therefore produces two entries, because MoveToContent skips the
                    // comment between them.
                    a_3 = ((string[])(EnsureArrayIndex(a_3, ca_3, typeof(string))));
                    a_3[ca_3++] = CollapseWhitespace(Reader.ReadString());
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            o.Text = ((string[])(ShrinkArray(a_3, ca_3, typeof(string), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an EndpointReference. Address, ReferenceParameters and Metadata, each taken once
        /// and only in the id5_Item namespace, go to typed properties, and all other child elements
        /// go to Any.
        /// </summary>
        private global::Ion.Services.Core.Data.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull =false;
            if (isNullable)
            {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)xsiType.Name != (object)id13_EndpointReferenceType) 
                        || ((object)xsiType.Namespace != (object)id5_Item))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.EndpointReferenceType o;
            o = new global::Ion.Services.Core.Data.EndpointReferenceType();
            System.Xml.XmlElement[] a_4 = null;
            int ca_4 = 0;
            System.Xml.XmlAttribute[] a_5 = null;
            int ca_5 = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr1);
                    a_5 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_5, ca_5, typeof(System.Xml.XmlAttribute))));
                    a_5[ca_5++] = attr1;
                }
            }
            // Initial assignment so the empty-element return below still leaves both arrays set.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // The same once-only rule as in Read7_HelloType applies: a repeated Address is
                    // stored in a_4, not parsed as an AttributedURIType.
                    if (((!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id14_Address))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) {
                        o.Address = this.Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id15_ReferenceParameters))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) {
                        o.ReferenceParameters = this.Read3_ReferenceParametersType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (((!paramsRead[2] && ((object)(Reader.LocalName) == (object)(this.id16_Metadata))) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) {
                        o.Metadata = this.Read4_MetadataType(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        a_4 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_4, ca_4, typeof(System.Xml.XmlElement))));
                        a_4[ca_4++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content directly inside EndpointReference is skipped; the string
                    // only lists the expected names for the report.
                    UnknownNode(((object)(o)), "http://schemas.xmlsoap.org/ws/2004/08/addressing:Address, http://schemas.xml" +
                                "soap.org/ws/2004/08/addressing:ReferenceParameters, http://schemas.xmlsoap.org/" +
                                "ws/2004/08/addressing:Metadata");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_5, ca_5, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_4, ca_4, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Metadata element. Every attribute except xmlns goes to AnyAttr, and every child
        /// element goes to Any as an XmlElement, with no names checked.
        /// </summary>
        private global::Ion.Services.Core.Data.MetadataType Read4_MetadataType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull =false;
            if (isNullable)
            {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)xsiType.Name != (object)id17_MetadataType) 
                        || ((object)xsiType.Namespace != (object)id5_Item))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.MetadataType o;
            o = new global::Ion.Services.Core.Data.MetadataType();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr1);
                    a_3 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ca_3++] = attr1;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Each child element is accepted, whatever its name or namespace, in document
                // order.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                    a_2[ca_2++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text or other non-element content directly inside Metadata is skipped and
                    // not stored.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads ReferenceParameters the same way Read4_MetadataType reads Metadata: it keeps all
        /// attributes and all child elements as raw XML nodes and checks no names.
        /// </summary>
        private global::Ion.Services.Core.Data.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull =false;
            if (isNullable)
            {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)xsiType.Name != (object)id18_ReferenceParametersType) 
                        || ((object)xsiType.Namespace != (object)id5_Item))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.ReferenceParametersType o;
            o = new global::Ion.Services.Core.Data.ReferenceParametersType();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr1);
                    a_3 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ca_3++] = attr1;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Every child element is stored. The only filtering is of non-element nodes, which
                // are skipped below.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                    a_2[ca_2++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an Address element. Its text becomes Value and its attributes go to AnyAttr; child
        /// elements are skipped.
        /// </summary>
        private global::Ion.Services.Core.Data.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType)
        {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull =false;
            if (isNullable)
            {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)xsiType.Name != (object)id19_AttributedURIType) 
                        || ((object)xsiType.Namespace != (object)id5_Item))))
            {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.AttributedURIType o;
            o = new global::Ion.Services.Core.Data.AttributedURIType();
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr1 = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr1);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr1;
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing Address leaves Value unset and returns without reading an end tag.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Reset on every pass, so when several text runs are split by other nodes, only
                // the last run read ends up in Value.
                string readstringValue_1 = null;
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else if (((((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.Whitespace)) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))) {
                    // Reads the contiguous text at the reader with trimming requested and advances
                    // past it.
                    readstringValue_1 = ReadString(readstringValue_1, true);
                    o.Value = readstringValue_1;
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are registered, because no type read here needs custom read callbacks.
        /// </summary>
        protected override void InitCallbacks()
        {
        }
        
        /// <summary>
        /// Adds every name used in the comparisons to the reader's NameTable and keeps the returned
        /// instances. Names already in the table come back as the existing instance, which is what
        /// makes the reference comparisons in the Read methods valid.
        /// </summary>
        protected override void InitIDs()
        {
            this.id10_ScopesType = Reader.NameTable.Add("ScopesType");
            this.id3_HelloType = Reader.NameTable.Add("HelloType");
            this.id5_Item = Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2004/08/addressing");
            this.id7_Scopes = Reader.NameTable.Add("Scopes");
            this.id14_Address = Reader.NameTable.Add("Address");
            this.id1_Hello = Reader.NameTable.Add("Hello");
            this.id8_XAddrs = Reader.NameTable.Add("XAddrs");
            this.id19_AttributedURIType = Reader.NameTable.Add("AttributedURIType");
            this.id6_Types = Reader.NameTable.Add("Types");
            this.id12_Item = Reader.NameTable.Add("");
            this.id15_ReferenceParameters = Reader.NameTable.Add("ReferenceParameters");
            this.id17_MetadataType = Reader.NameTable.Add("MetadataType");
            this.id18_ReferenceParametersType = Reader.NameTable.Add("ReferenceParametersType");
            this.id11_MatchBy = Reader.NameTable.Add("MatchBy");
            this.id16_Metadata = Reader.NameTable.Add("Metadata");
            this.id4_EndpointReference = Reader.NameTable.Add("EndpointReference");
            this.id9_MetadataVersion = Reader.NameTable.Add("MetadataVersion");
            this.id2_Item = Reader.NameTable.Add("http://schemas.xmlsoap.org/ws/2005/04/discovery");
            this.id13_EndpointReferenceType = Reader.NameTable.Add("EndpointReferenceType");
        }
    }
    
    /// <remarks/>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer
    {
        /// <summary>
        /// Supplies a new HelloType reader for each deserialization, so the idN fields are never
        /// shared between calls.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
        {
            return new XmlSerializationReaderHelloType();
        }

        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterHelloType();
        }
    }
    
    /// <remarks/>
    public sealed class HelloTypeSerializer : XmlSerializer1
    {
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader)
        {
            // Reports true only when the reader is at the start of a Hello element in that
            // namespace; it does not check attributes or children.
            return xmlReader.IsStartElement("Hello", "http://schemas.xmlsoap.org/ws/2005/04/discovery");
        }
        
        /// <summary>
        /// The cast assumes the writer came from CreateWriter; a writer of any other type causes an
        /// InvalidCastException.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer)
        {
            ((XmlSerializationWriterHelloType)(writer)).Write8_Hello(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader)
        {
            // Casts the reader from CreateReader and hands off to Read8_Hello, which returns null
            // when no element is present.
            return ((XmlSerializationReaderHelloType)(reader)).Read8_Hello();
        }
    }
    
    /// <remarks/>
    public class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
    {
        
        /// <summary>
        /// Each table starts null and is built on its first property read.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Returns a new reader on every get, so callers never share parser state.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader
        {
            get
            {
                return new XmlSerializationReaderHelloType();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer
        {
            get
            {
                return new XmlSerializationWriterHelloType();
            }
        }
        
        public override System.Collections.Hashtable ReadMethods
        {
            get
            {
                // Builds the map from a key to the read method name. The key is the type name,
                // namespace, element name and a False flag joined by colons. The second null check
                // keeps a table that is already stored and does not replace it.
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Core.Data.HelloType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Hello:False:"] = @"Read8_Hello";
                    if ((this.readMethods == null)) {
                        this.readMethods = _tmp;
                    }
                }
                return this.readMethods;
            }
        }
        
        public override System.Collections.Hashtable WriteMethods
        {
            get
            {
                // Built on the same plan as ReadMethods, with the same key, but it maps to the
                // write method name.
                if ((this.writeMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Core.Data.HelloType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Hello:False:"] = @"Write8_Hello";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        public override System.Collections.Hashtable TypedSerializers
        {
            get
            {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    // Add would throw on a duplicate key, but each new table receives this key
                    // only once.
                    _tmp.Add(@"Ion.Services.Core.Data.HelloType:http://schemas.xmlsoap.org/ws/2005/04/discovery:Hello:False:", new HelloTypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        public override System.Boolean CanSerialize(System.Type type)
        {
            // Matches the exact type only, so a class derived from HelloType returns false.
            if ((type == typeof(global::Ion.Services.Core.Data.HelloType))) {
                return true;
            }
            return false;
        }
        
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
        {
            // Returns a new serializer for HelloType and null for any other type, subclasses
            // included.
            if ((type == typeof(global::Ion.Services.Core.Data.HelloType))) {
                return new HelloTypeSerializer();
            }
            return null;
        }
    }
}
namespace Ion.Services.Core.Data.Serializers.MetadataType {
using System.Xml.Serialization;
using System;
using System.Xml;
using Ion.Services.Core.Data;

    /// <remarks/>
    public class XmlSerializationWriterMetadataType : System.Xml.Serialization.XmlSerializationWriter {
        /// <remarks/>
        public void Write3_Metadata(object o) {
            // Entry point for serialization. A null object is written as an empty Metadata
            // element, and anything else is handed to Write2_MetadataType as the top-level
            // element.
            WriteStartDocument();
            if (o == null) {
                WriteEmptyTag("Metadata", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
                return;
            }
            TopLevelElement();
            // The cast throws InvalidCastException when o is not a MetadataType or a subclass of
            // it.
            Write2_MetadataType("Metadata", "http://schemas.xmlsoap.org/ws/2004/08/addressing", ((global::Ion.Services.Core.Data.MetadataType)(o)), false, false);
        }
        
        /// <summary>
        /// Writes one MetadataType as element n in namespace ns. First come its stored attributes,
        /// then its stored child elements, then the end tag.
        /// </summary>
        private void Write2_MetadataType(string n, string ns, global::Ion.Services.Core.Data.MetadataType o, bool isNullable, bool needType) {
            // With isNullable false, a null object writes nothing at all; with it true, an xsi:nil
            // element is written.
            if ((o == null)) {
                if (isNullable) WriteNullTagLiteral(n, ns);
                return;
            }
            // When no xsi:type is being written, only the exact MetadataType is accepted, so a
            // derived instance throws instead of being written without type information.
            if (!needType) {
                System.Type t = o.GetType();
                if ((t != typeof(global::Ion.Services.Core.Data.MetadataType))) {
                    throw CreateUnknownTypeException(o);
                }
            }
            WriteStartElement(n, ns, o, false, null);
            if (needType) WriteXsiType("MetadataType", "http://schemas.xmlsoap.org/ws/2004/08/addressing");
            // The stored attributes are written on the start tag in array order, before any child
            // content.
            global::System.Xml.XmlAttribute[] a_1 = ((global::System.Xml.XmlAttribute[])(o.AnyAttr));
            if ((a_1 != null)) {
                int ca_1 = ((int)(a_1.Length));
                for (int i_1 = 0; (i_1 < ca_1); i_1 = (i_1 + 1)) {
                    global::System.Xml.XmlAttribute attr_1 = ((global::System.Xml.XmlAttribute)(a_1[i_1]));
                    WriteXmlAttribute(((global::System.Xml.XmlNode)(attr_1)), o);
                }
            }
            global::System.Xml.XmlElement[] a_2 = ((global::System.Xml.XmlElement[])(o.Any));
            if ((a_2 != null)) {
                {
                    int ca_2 = ((int)(a_2.Length));
                    for (int i_2 = 0; (i_2 < ca_2); i_2 = (i_2 + 1)) {
                        if (((a_2[i_2] != null) 
                                        || (a_2[i_2] == null))) {
                            // Each stored element is written through WriteElementLiteral with an
                            // empty name and the any flag set.
                            WriteElementLiteral(((global::System.Xml.XmlNode)(a_2[i_2])), "", null, false, true);
                        }
                        else {
                            throw CreateInvalidAnyTypeException(((object)(a_2[i_2])));
                        }
                    }
                }
            }
            // Closes the element opened by WriteStartElement, after all attributes and children
            // are written.
            WriteEndElement(o);
        }
        
        /// <summary>
        /// No callbacks are registered for this writer.
        /// </summary>
        protected override void InitCallbacks() {
        }
    }
}
