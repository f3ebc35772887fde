/*
 * Turns a ResolveMatchType XML element into Ion.Services.Core.Data objects, and ties that reader
 * and a matching writer into the XmlSerializer framework. Read8_ResolveMatchType checks the root
 * element and calls Read7_ResolveMatchType. That method calls Read5_EndpointReferenceType, which
 * in turn uses Read2, Read3 and Read4, and it calls Read6_ScopesType for scopes. All of them share
 * one XmlReader, and each leaves it just past the element it consumed. Every name test compares
 * string references against values InitIDs places in the reader's name table, so InitIDs must run
 * before any Read method. ResolveMatchTypeSerializer and XmlSerializerContract send
 * ResolveMatchType, and no other type, to these reader and writer classes.
 */
namespace Ion.Services.Core.Data.Serializers.ResolveMatchType {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using Ion.Services.Core.Data;
    
    
    public class XmlSerializationReaderResolveMatchType : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idN field holds the copy of a name or namespace that InitIDs stored in the reader's
        /// NameTable. Because the reader hands back those same string instances, the Read methods
        /// can test names with a reference comparison instead of a character comparison.
        /// </summary>
        private System.String id10_ScopesType;
        
        private System.String id8_XAddrs;
        
        private System.String id7_Scopes;
        
        private System.String id13_Address;
        
        /// <summary>
        /// Filled by InitIDs with the WS-Addressing namespace, which EndpointReference and its
        /// children are matched against.
        /// </summary>
        private System.String id5_Item;
        
        private System.String id18_AttributedURIType;
        
        private System.String id6_Types;
        
        private System.String id1_ResolveMatchType;
        
        private System.String id2_Item;
        
        private System.String id14_ReferenceParameters;
        
        private System.String id16_MetadataType;
        
        private System.String id17_ReferenceParametersType;
        
        private System.String id11_MatchBy;
        
        private System.String id15_Metadata;
        
        private System.String id4_EndpointReference;
        
        private System.String id9_MetadataVersion;
        
        /// <summary>
        /// Filled by InitIDs with the WS-Discovery namespace, which Types, Scopes, XAddrs,
        /// MetadataVersion and the xsi:type checks are matched against.
        /// </summary>
        private System.String id3_Item;
        
        private System.String id12_EndpointReferenceType;
        
        /// <summary>
        /// Entry point used by Deserialize. Returns the parsed ResolveMatchType, or null when the
        /// reader is not on an element or the root carries xsi:nil. A start element with any other
        /// name or namespace throws instead.
        /// </summary>
        public object Read8_ResolveMatchType() {
            object o = null;
            // Skips leading whitespace, comments and processing instructions so the check below
            // sees the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Reference equality works only because both strings come from the same name
                // table, atomized in InitIDs; a string built elsewhere with equal text would not
                // match.
                if (((object)(Reader.LocalName) == (object)(this.id1_ResolveMatchType) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // Passes true for both flags, so only the root honours xsi:nil and has its
                    // xsi:type checked; the nested reads below pass false.
                    o = this.Read7_ResolveMatchType(true, true);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node, for example the end of the input, is handed to UnknownNode
                // and o stays null.
                this.UnknownNode(null, ":ResolveMatchType");
            }
            return o;
        }
        
        /// <summary>
        /// Builds one ResolveMatchType from the current element. Any attribute except xmlns
        /// declarations goes into AnyAttr. EndpointReference, Types, Scopes, XAddrs and
        /// MetadataVersion fill typed properties, and every other child element is kept whole in
        /// Any. The reader is left after the element's end tag.
        /// </summary>
        private global::Ion.Services.Core.Data.ResolveMatchType Read7_ResolveMatchType(
                    bool isNullable, bool checkType) {
            // GetXsiType reads an xsi:type attribute when one is present; it is null when the
            // attribute is absent, and then the type check below passes.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            // The element name was matched against id2_Item by the caller, but a declared xsi:type
            // must carry the WS-Discovery namespace in id3_Item. Any other name or namespace
            // throws.
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id1_ResolveMatchType)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id3_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            // A nil root yields null without reading its attributes or content.
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.ResolveMatchType o = new global::Ion.Services.Core.Data.ResolveMatchType();
            // a8_0/ca8_0 buffer child elements for Any, and a_8_0/ca_8_0 buffer attributes for
            // AnyAttr. Each pair is a growable array plus the count of slots actually used.
            System.Xml.XmlElement[] a8_0 = null;
            int ca8_0 = 0;
            System.Xml.XmlAttribute[] a_8_0 = null;
            int ca_8_0 = 0;
            // One flag per known child element, so each is accepted at most once. A second Types
            // element, for example, fails the flag test and lands in Any instead of overwriting
            // the first value.
            bool[] paramsRead = new bool[7];
            // Namespace declarations are skipped. Every other attribute is copied into an
            // XmlAttribute through Document, because AnyAttr keeps DOM nodes rather than strings.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    // EnsureArrayIndex returns an array with room at index ca_8_0, reallocating
                    // when it is full, so the following store cannot overrun.
                    a_8_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute))));
                    a_8_0[ca_8_0++] = ((System.Xml.XmlAttribute)(attr));
                }
            }
            // Set before the empty-element test so the object is filled even on the early return.
            // With nothing buffered, both arrays are still null and ShrinkArray returns null for
            // them.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            // Moves the reader from the last attribute back to the element itself; without this,
            // IsEmptyElement and ReadStartElement would act on an attribute node.
            Reader.MoveToElement();
            // A self-closing element such as <ResolveMatchType a="1"/> has no end tag, so Skip
            // consumes it and the method returns before the content loop and ReadEndElement.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            // ReaderCount records how far the reader has moved. CheckReaderCount at the bottom of
            // the loop compares against it to catch an iteration that consumed nothing.
            int readerCount8 = base.ReaderCount;
            // Content is read until this element's end tag; a None node means the input ran out
            // before it.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id4_EndpointReference)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) {
                        // The nested read gets false for both flags, so xsi:nil and xsi:type on
                        // EndpointReference are not examined.
                        o.EndpointReference = this.Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        if ((!paramsRead[1] 
                                    && ((object)(Reader.LocalName) == (object)(this.id6_Types)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                            // Types is kept as the element's raw text, with no splitting into
                            // separate names; XAddrs below is handled the same way.
                            o.Types = Reader.ReadElementString();
                            paramsRead[1] = true;
                        }
                        else {
                            if ((!paramsRead[2] 
                                        && ((object)(Reader.LocalName) == (object)(this.id7_Scopes)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                // Scopes is read as a structured ScopesType, keeping its MatchBy
                                // attribute and text.
                                o.Scopes = this.Read6_ScopesType(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                if ((!paramsRead[3] 
                                            && ((object)(Reader.LocalName) == (object)(this.id8_XAddrs)) 
                                            && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                    o.XAddrs = Reader.ReadElementString();
                                    paramsRead[3] = true;
                                }
                                else {
                                    if ((!paramsRead[4] 
                                                && ((object)(Reader.LocalName) == (object)(this.id9_MetadataVersion)) 
                                                && ((object)(Reader.NamespaceURI) == (object)(this.id3_Item)))) {
                                        // XmlConvert.ToUInt32 throws on text that is not an
                                        // unsigned 32-bit number. "7" gives 7, while "-1" or
                                        // "4294967296" makes the whole read fail.
                                        o.MetadataVersion = System.Xml.XmlConvert.ToUInt32(Reader.ReadElementString());
                                        paramsRead[4] = true;
                                    }
                                    else {
                                        // Any element that is not one of the five expected names,
                                        // or that repeats one already read, is captured as an
                                        // XmlElement with its full subtree. Unexpected elements
                                        // are therefore kept, not dropped.
                                        a8_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a8_0, ca8_0, typeof(System.Xml.XmlElement))));
                                        a8_0[ca8_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    // Text, CDATA or other non-element content at this level has no property to go
                    // to, so UnknownNode consumes it. The string lists the expected element names
                    // for its report.
                    this.UnknownNode(((object)(o)), "http://schemas.xmlsoap.org/ws/2004/08/addressing:EndpointReference, http" +
                            "://schemas.xmlsoap.org/ws/2005/04/discovery:Types, http://schemas.xmlsoap.org/ws" +
                            "/2005/04/discovery:Scopes, http://schemas.xmlsoap.org/ws/2005/04/discovery:XAddr" +
                            "s, http://schemas.xmlsoap.org/ws/2005/04/discovery:MetadataVersion");
                }
                // Skips to the next content node so the while test sees an element or end tag
                // rather than whitespace.
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            // Trims the buffers to the number of items actually read before they are stored on the
            // object.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
            // Consumes this element's end tag so the caller resumes at the following sibling.
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a ScopesType. A MatchBy attribute, matched in the id2_Item namespace, sets
        /// MatchBy once; other non-xmlns attributes go to AnyAttr; each run of text content becomes
        /// one entry of Text. Child elements have no property and are passed to UnknownNode.
        /// </summary>
        private global::Ion.Services.Core.Data.ScopesType Read6_ScopesType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id10_ScopesType)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id3_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.ScopesType o = new global::Ion.Services.Core.Data.ScopesType();
            System.Xml.XmlAttribute[] a_8_0 = null;
            int ca_8_0 = 0;
            string[] a_6_1 = null;
            int ca_6_1 = 0;
            // Only index 0 (MatchBy) is ever set here; a second MatchBy attribute fails this test
            // and is kept in AnyAttr instead.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[0] 
                            && ((object)(Reader.LocalName) == (object)(this.id11_MatchBy)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                    // MatchBy is taken straight from the attribute value after CollapseWhitespace,
                    // not copied into an XmlAttribute.
                    o.MatchBy = this.CollapseWhitespace(Reader.Value);
                    paramsRead[0] = true;
                }
                else {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        this.ParseWsdlArrayType(attr);
                        a_8_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute))));
                        a_8_0[ca_8_0++] = ((System.Xml.XmlAttribute)(attr));
                    }
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            // Text starts out from the empty buffer, so a self-closing <Scopes/> returns with no
            // text entries.
            o.Text = ((string[])(ShrinkArray(a_6_1, ca_6_1, typeof(string), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
                o.Text = ((string[])(ShrinkArray(a_6_1, ca_6_1, typeof(string), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Elements nested inside Scopes have no target property and are consumed by
                    // UnknownNode.
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    // Text, CDATA and both whitespace kinds are all treated as scope text.
                    if ((((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                                || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) 
                                || ((Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                                || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)))) {
                        a_6_1 = ((string[])(this.EnsureArrayIndex(a_6_1, ca_6_1, typeof(string))));
                        // ReadString gathers the adjacent text-like nodes into one string, and
                        // each gathered run becomes its own entry in Text after
                        // CollapseWhitespace.
                        a_6_1[ca_6_1++] = ((string)(this.CollapseWhitespace(Reader.ReadString())));
                    }
                    else {
                        this.UnknownNode(((object)(o)), "");
                    }
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            o.Text = ((string[])(ShrinkArray(a_6_1, ca_6_1, typeof(string), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an EndpointReferenceType from the current element. Address, ReferenceParameters
        /// and Metadata in the WS-Addressing namespace are each read once into typed properties.
        /// Extra or repeated elements go to Any and non-xmlns attributes to AnyAttr, just as in
        /// Read7_ResolveMatchType.
        /// </summary>
        private global::Ion.Services.Core.Data.EndpointReferenceType Read5_EndpointReferenceType(
                    bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id12_EndpointReferenceType)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id5_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.EndpointReferenceType o = new global::Ion.Services.Core.Data.EndpointReferenceType();
            System.Xml.XmlElement[] a8_0 = null;
            int ca8_0 = 0;
            System.Xml.XmlAttribute[] a_8_0 = null;
            int ca_8_0 = 0;
            // Five flags are allocated but only indexes 0 to 2 are used, one for each known child.
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_8_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute))));
                    a_8_0[ca_8_0++] = ((System.Xml.XmlAttribute)(attr));
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(this.id13_Address)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) {
                        // Address becomes an AttributedURIType holding its text plus any extra
                        // attributes.
                        o.Address = this.Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        if ((!paramsRead[1] 
                                    && ((object)(Reader.LocalName) == (object)(this.id14_ReferenceParameters)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) {
                            o.ReferenceParameters = this.Read3_ReferenceParametersType(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            if ((!paramsRead[2] 
                                        && ((object)(Reader.LocalName) == (object)(this.id15_Metadata)) 
                                        && ((object)(Reader.NamespaceURI) == (object)(this.id5_Item)))) {
                                o.Metadata = this.Read4_MetadataType(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                // Catch-all for elements other than the three expected ones,
                                // including a second Address, ReferenceParameters or Metadata.
                                a8_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a8_0, ca8_0, typeof(System.Xml.XmlElement))));
                                a8_0[ca8_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                            }
                        }
                    }
                }
                else {
                    // Non-element content directly inside the endpoint reference is consumed by
                    // UnknownNode; the string names the expected children.
                    this.UnknownNode(((object)(o)), "http://schemas.xmlsoap.org/ws/2004/08/addressing:Address, http://schemas.xmlso" +
                            "ap.org/ws/2004/08/addressing:ReferenceParameters, http://schemas.xmlsoap.org/ws/" +
                            "2004/08/addressing:Metadata");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a MetadataType, whose content has no fixed shape. Every child element is kept in
        /// Any and every non-xmlns attribute in AnyAttr, while text at this level goes to
        /// UnknownNode.
        /// </summary>
        private global::Ion.Services.Core.Data.MetadataType Read4_MetadataType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id16_MetadataType)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id5_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.MetadataType o = new global::Ion.Services.Core.Data.MetadataType();
            System.Xml.XmlElement[] a8_0 = null;
            int ca8_0 = 0;
            System.Xml.XmlAttribute[] a_8_0 = null;
            int ca_8_0 = 0;
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_8_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute))));
                    a_8_0[ca_8_0++] = ((System.Xml.XmlAttribute)(attr));
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations11 = 0;
            int readerCount11 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Each child element, whatever its name or namespace, is stored whole with its
                // subtree.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a8_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a8_0, ca8_0, typeof(System.Xml.XmlElement))));
                    a8_0[ca8_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations11, ref readerCount11);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds a ReferenceParametersType in the same way as Read4_MetadataType. Child elements
        /// go unchanged into Any and attributes into AnyAttr, so the parameters keep their original
        /// XML.
        /// </summary>
        private global::Ion.Services.Core.Data.ReferenceParametersType Read3_ReferenceParametersType(
                    bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id17_ReferenceParametersType)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id5_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.ReferenceParametersType o = new global::Ion.Services.Core.Data.ReferenceParametersType();
            System.Xml.XmlElement[] a8_0 = null;
            int ca8_0 = 0;
            System.Xml.XmlAttribute[] a_8_0 = null;
            int ca_8_0 = 0;
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_8_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute))));
                    a_8_0[ca_8_0++] = ((System.Xml.XmlAttribute)(attr));
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations12 = 0;
            int readerCount12 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a8_0 = ((System.Xml.XmlElement[])(this.EnsureArrayIndex(a8_0, ca8_0, typeof(System.Xml.XmlElement))));
                    a8_0[ca8_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    this.UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations12, ref readerCount12);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a8_0, ca8_0, typeof(System.Xml.XmlElement), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds an AttributedURIType. Its text content becomes Value and its non-xmlns attributes
        /// become AnyAttr; child elements are not allowed and are passed to UnknownNode.
        /// </summary>
        private global::Ion.Services.Core.Data.AttributedURIType Read2_AttributedURIType(
                    bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (((object)(xsiType.Name) != (object)(this.id18_AttributedURIType)) 
                        || ((object)(xsiType.Namespace) != (object)(this.id5_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Core.Data.AttributedURIType o = new global::Ion.Services.Core.Data.AttributedURIType();
            System.Xml.XmlAttribute[] a_8_0 = null;
            int ca_8_0 = 0;
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    this.ParseWsdlArrayType(attr);
                    a_8_0 = ((System.Xml.XmlAttribute[])(this.EnsureArrayIndex(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute))));
                    a_8_0[ca_8_0++] = ((System.Xml.XmlAttribute)(attr));
                }
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations13 = 0;
            int readerCount13 = base.ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // tmp295 is set back to null on every pass, so each text run read replaces Value
                // rather than adding to the previous one.
                string tmp295 = null;
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    this.UnknownNode(((object)(o)), "");
                }
                else {
                    if ((((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                                || (Reader.NodeType == System.Xml.XmlNodeType.CDATA)) 
                                || ((Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                                || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace)))) {
                        // ReadString with true strips surrounding whitespace from the text it
                        // reads.
                        tmp295 = this.ReadString(tmp295, true);
                        o.Value = tmp295;
                    }
                    else {
                        this.UnknownNode(((object)(o)), "");
                    }
                }
                Reader.MoveToContent();
                this.CheckReaderCount(ref whileIterations13, ref readerCount13);
            }
            // AttributedURIType has no Any property, so only the attribute buffer is trimmed and
            // stored.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_8_0, ca_8_0, typeof(System.Xml.XmlAttribute), true)));
            this.ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Registers no callbacks; every type this reader handles is read by the direct Read
        /// methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name and namespace the Read methods compare against to the reader's NameTable
        /// and keeps the returned instances. The reference comparisons above match only against
        /// these exact instances.
        /// </summary>
        protected override void InitIDs() {
            this.id10_ScopesType = Reader.NameTable.Add(@"ScopesType");
            this.id8_XAddrs = Reader.NameTable.Add(@"XAddrs");
            this.id7_Scopes = Reader.NameTable.Add(@"Scopes");
            this.id13_Address = Reader.NameTable.Add(@"Address");
            this.id5_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2004/08/addressing");
            this.id18_AttributedURIType = Reader.NameTable.Add(@"AttributedURIType");
            this.id6_Types = Reader.NameTable.Add(@"Types");
            this.id1_ResolveMatchType = Reader.NameTable.Add(@"ResolveMatchType");
            this.id2_Item = Reader.NameTable.Add(@"");
            this.id14_ReferenceParameters = Reader.NameTable.Add(@"ReferenceParameters");
            this.id16_MetadataType = Reader.NameTable.Add(@"MetadataType");
            this.id17_ReferenceParametersType = Reader.NameTable.Add(@"ReferenceParametersType");
            this.id11_MatchBy = Reader.NameTable.Add(@"MatchBy");
            this.id15_Metadata = Reader.NameTable.Add(@"Metadata");
            this.id4_EndpointReference = Reader.NameTable.Add(@"EndpointReference");
            this.id9_MetadataVersion = Reader.NameTable.Add(@"MetadataVersion");
            this.id3_Item = Reader.NameTable.Add(@"http://schemas.xmlsoap.org/ws/2005/04/discovery");
            this.id12_EndpointReferenceType = Reader.NameTable.Add(@"EndpointReferenceType");
        }
    }
    
    /// <summary>
    /// Base for ResolveMatchTypeSerializer: it overrides CreateReader and CreateWriter so the
    /// framework's Serialize and Deserialize calls are given these ResolveMatchType reader and
    /// writer classes.
    /// </summary>
    public abstract class XmlSerializer1 : System.Xml.Serialization.XmlSerializer {
        
        /// <summary>
        /// A new reader per call, so no parse state is shared between deserializations.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            return new XmlSerializationReaderResolveMatchType();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            return new XmlSerializationWriterResolveMatchType();
        }
    }
    
    /// <summary>
    /// Serializer for ResolveMatchType alone; it forwards to the top-level Read8 and Write8
    /// methods.
    /// </summary>
    public sealed class ResolveMatchTypeSerializer : XmlSerializer1 {
        
        /// <summary>
        /// True only when the reader is on a start element named ResolveMatchType in the same
        /// namespace Read8_ResolveMatchType expects.
        /// </summary>
        public override System.Boolean CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement(@"ResolveMatchType", @"");
        }
        
        /// <summary>
        /// The cast holds because the writer comes from CreateWriter above; a writer of any other
        /// class would make it throw.
        /// </summary>
        protected override void Serialize(System.Object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((XmlSerializationWriterResolveMatchType)(writer)).Write8_ResolveMatchType(objectToSerialize);
        }
        
        /// <summary>
        /// The reader passed in comes from CreateReader, so the cast matches, and the result may be
        /// null as described on Read8_ResolveMatchType.
        /// </summary>
        protected override System.Object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((XmlSerializationReaderResolveMatchType)(reader)).Read8_ResolveMatchType();
        }
    }
    
    /// <summary>
    /// Lets XmlSerializer find these prebuilt reader, writer and serializer classes for
    /// ResolveMatchType. The three tables are keyed by the type's full name followed by "::".
    /// </summary>
    public class XmlSerializerContract : global::System.Xml.Serialization.XmlSerializerImplementation {
        
        /// <summary>
        /// The three Hashtable fields stay null until their property is first read, and are then
        /// kept for later calls.
        /// </summary>
        private System.Collections.Hashtable readMethods = null;
        
        private System.Collections.Hashtable writeMethods = null;
        
        private System.Collections.Hashtable typedSerializers = null;
        
        /// <summary>
        /// Returns a new reader instance on every access; the Writer property below does the same.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializationReader Reader {
            get {
                return new XmlSerializationReaderResolveMatchType();
            }
        }
        
        public override System.Xml.Serialization.XmlSerializationWriter Writer {
            get {
                return new XmlSerializationWriterResolveMatchType();
            }
        }
        
        /// <summary>
        /// Maps the ResolveMatchType key to the name of the top-level read method,
        /// Read8_ResolveMatchType.
        /// </summary>
        public override System.Collections.Hashtable ReadMethods {
            get {
                if ((this.readMethods == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp[@"Ion.Services.Core.Data.ResolveMatchType::"] = @"Read8_ResolveMatchType";
                    // The table is filled in a local variable and stored only if the field is
                    // still null, so the field never refers to a half-built table and the first
                    // stored table wins.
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
                    // Same key as in ReadMethods, pointing at the matching top-level write method.
                    _tmp[@"Ion.Services.Core.Data.ResolveMatchType::"] = @"Write8_ResolveMatchType";
                    if ((this.writeMethods == null)) {
                        this.writeMethods = _tmp;
                    }
                }
                return this.writeMethods;
            }
        }
        
        /// <summary>
        /// Holds one cached ResolveMatchTypeSerializer under the same key as the method tables.
        /// </summary>
        public override System.Collections.Hashtable TypedSerializers {
            get {
                if ((this.typedSerializers == null)) {
                    System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                    _tmp.Add(@"Ion.Services.Core.Data.ResolveMatchType::", new ResolveMatchTypeSerializer());
                    if ((this.typedSerializers == null)) {
                        this.typedSerializers = _tmp;
                    }
                }
                return this.typedSerializers;
            }
        }
        
        /// <summary>
        /// Requires the exact type: a class derived from ResolveMatchType returns false.
        /// </summary>
        public override System.Boolean CanSerialize(System.Type type) {
            if ((type == typeof(global::Ion.Services.Core.Data.ResolveMatchType))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Returns a new ResolveMatchTypeSerializer for exactly ResolveMatchType and null for any
        /// other type, including derived ones.
        /// </summary>
        public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
            if ((type == typeof(global::Ion.Services.Core.Data.ResolveMatchType))) {
                return new ResolveMatchTypeSerializer();
            }
            return null;
        }
    }
}
