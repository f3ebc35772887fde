/*
 * Turns an XML Subscribe request, read from the inherited Reader, into an
 * Ion.Services.Web.OnVif.Event.Subscribe object graph. Read10_Subscribe checks the root element
 * and hands off to Read9_Subscribe. Read9_Subscribe fills the consumer reference, filter, initial
 * termination time and subscription policy by calling the per-type readers further down, and the
 * endpoint reader in turn calls the address, reference-parameter and metadata readers. All readers
 * compare names against the strings that InitIDs atomizes once in the reader's name table. Child
 * elements that no reader maps are kept in Any arrays, and types that have AnyAttr also keep their
 * attributes other than namespace declarations. Each reader leaves the XmlReader positioned just
 * past the element it consumed.
 */
namespace Ion.Services.Web.OnVif.Serializers.Subscribe {
    
    
    /// <summary>
    /// Reads one Subscribe document using the XmlSerializationReader helpers ReadNull,
    /// EnsureArrayIndex, ShrinkArray, UnknownNode and CheckReaderCount. Every Read method depends
    /// on the id fields below holding strings taken from Reader.NameTable, because all name
    /// matching is done by reference.
    /// </summary>
    public class XmlSerializationReaderSubscribe : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the string that Reader.NameTable.Add returned in InitIDs. The reader
        /// hands back LocalName and NamespaceURI from that same table, so a match can be tested
        /// with reference equality. A string built any other way would never match, even with equal
        /// text.
        /// </summary>
        private string id5_Filter;
        
        /// <summary>
        /// Holds the b-2 namespace set in InitIDs. It is used for the Subscribe element, its four
        /// known children, and the xsi:type checks of the Subscribe and policy readers.
        /// </summary>
        private string id2_Item;
        
        private string id18_AttributedURIType;
        
        private string id16_MetadataType;
        
        private string id11_EndpointReferenceType;
        
        private string id7_SubscriptionPolicy;
        
        private string id3_Item;
        
        private string id4_ConsumerReference;
        
        private string id14_ReferenceParameters;
        
        private string id1_Subscribe;
        
        private string id12_Item;
        
        private string id17_ReferenceParametersType;
        
        private string id13_Address;
        
        private string id9_EventFilter;
        
        private string id8_FilterType;
        
        private string id15_Metadata;
        
        private string id6_InitialTerminationTime;
        
        /// <summary>
        /// This is the namespace an xsi:type must carry, together with the EventFilter name, to
        /// send a filter to Read6_EventFilter.
        /// </summary>
        private string id10_Item;
        
        /// <summary>
        /// Entry point. It reads one top-level element and returns it as object. A Subscribe
        /// element in the id2_Item namespace yields a filled Subscribe. Any other element, such as
        /// one with the right name in a different namespace, throws. Content that is not an element
        /// goes to UnknownNode, and the method returns null.
        /// </summary>
        public object Read10_Subscribe() {
            object o = null;
            // MoveToContent skips the XML declaration, comments, processing instructions and
            // insignificant whitespace, so the test below sees the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both local name and namespace must match. The object casts force a reference
                // comparison, which works only because both sides come from the same name table.
                if (((object)(Reader.LocalName) == (object)(this.id1_Subscribe)) 
                            && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    o = this.Read9_Subscribe(false, false);
                }
                else {
                    // A root element with any other name is rejected with an exception rather than
                    // skipped, so the caller never gets a partial object.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                base.UnknownNode(null, "http://docs.oasis-open.org/wsn/b-2:Subscribe");
            }
            return ((object)(o));
        }
        
        /// <summary>
        /// Builds a Subscribe from the current element. isNullable lets xsi:nil produce null, and
        /// checkType validates an xsi:type. The only caller shown passes false for both, so from
        /// there neither check runs. Known children may appear in any order. Each known child is
        /// mapped at most once, and anything unrecognised or repeated is kept in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Event.Subscribe Read9_Subscribe(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            // ReadNull is consulted only for nullable calls. When it finds xsi:nil, it consumes
            // the element itself.
            if (isNullable) isNull = ReadNull();
            
            // A missing xsi:type passes. One naming a different type or namespace from the
            // expected pair raises an unknown-type exception.
            if (checkType && !(xsiType == null)) {
                if (((xsiType.Name != this.id3_Item) 
                            || (xsiType.Namespace != this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            // The type check runs before this return, so a nil element that carries a wrong
            // xsi:type still throws.
            if (isNull) return null;
            Ion.Services.Web.OnVif.Event.Subscribe o = new Ion.Services.Web.OnVif.Event.Subscribe();
            // a_0 is the growing buffer of unmapped child elements and ca_0 is how many it holds.
            // The buffer stays null until the first unmapped child arrives.
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            // Indices 0 to 3 flag ConsumerReference, Filter, InitialTerminationTime and
            // SubscriptionPolicy once each has been read.
            bool[] paramsRead = new bool[5];
            // Subscribe has no member for attributes. Every attribute except namespace
            // declarations is passed to UnknownNode instead of being kept.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            // Returns from the attribute list to the element node, since IsEmptyElement and
            // ReadStartElement act on the element itself.
            Reader.MoveToElement();
            // For <Subscribe/>, Skip consumes the whole element. Any is set from the still-null
            // buffer, and ShrinkArray with isNullable true returns null for a null buffer, so Any
            // is null rather than an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            // After the start tag is consumed, the loop runs until the matching end tag, or until
            // the input runs out if the document is cut short.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // ReaderCount and whileIterations let CheckReaderCount detect a loop pass that has
            // stopped advancing the reader on malformed input.
            int readerCount0 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // The flag test makes the first ConsumerReference win. With two in a row, the
                    // first fills o.ConsumerReference and sets paramsRead[0]. The second then
                    // fails this test, misses every other branch, and is stored as an XmlElement
                    // in Any.
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id4_ConsumerReference)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // The nested reader consumes the whole child, end tag included, so the
                        // loop resumes at the next sibling.
                        o.ConsumerReference = Read5_EndpointReferenceType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id5_Filter)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        o.Filter = Read7_FilterType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id6_InitialTerminationTime)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // An xsi:nil InitialTerminationTime leaves the property null. Otherwise
                        // ReadElementString takes the element's text unparsed as a string, and it
                        // throws if the element holds child elements.
                        if (ReadNull()) {
                            o.InitialTerminationTime = null;
                        }
                        else {
                            o.InitialTerminationTime = Reader.ReadElementString();
                        }
                        paramsRead[2] = true;
                    }
                    else if (((paramsRead[3] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id7_SubscriptionPolicy)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id2_Item)))) {
                        // The policy reader keeps whatever child elements the policy contains. No
                        // policy content is interpreted here.
                        o.SubscriptionPolicy = Read8_SubscribeSubscriptionPolicy(false, false);
                        paramsRead[3] = true;
                    }
                    else {
                        // Every element not taken above, in any namespace, is read into an
                        // XmlElement. EnsureArrayIndex grows the buffer when ca_0 reaches its
                        // length, so there is no fixed limit on how many are kept.
                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                        a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Text and other non-element content between children has no member.
                    // UnknownNode receives the list of expected child names for its report.
                    UnknownNode((object)o, "http://docs.oasis-open.org/wsn/b-2:ConsumerReference, http://docs.oasis-open.org/wsn/b-2:Filter" +
                            ", http://docs.oasis-open.org/wsn/b-2:InitialTerminationTime, http://docs.oasis-open.org/wsn/b-2:SubscriptionP" +
                            "olicy");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // ShrinkArray trims the buffer to exactly ca_0 entries. For example, a larger buffer
            // with two used slots becomes a two-element array. If no child was unmapped, Any ends
            // up null.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            // Consumes the closing tag, leaving the reader on the node after this element for the
            // caller.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a SubscriptionPolicy whose content is wholly open. No child is mapped to a member,
        /// and every child element, repeats included, is kept in Any in document order. When
        /// requested, the type check expects the same qualified type as the Subscribe reader.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.SubscribeSubscriptionPolicy Read8_SubscribeSubscriptionPolicy(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            
            if (checkType && !(xsiType == null)) {
                if (((xsiType.Name != this.id3_Item) 
                            || (xsiType.Namespace != this.id2_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.SubscribeSubscriptionPolicy o = new Ion.Services.Web.OnVif.Common.SubscribeSubscriptionPolicy();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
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
                    // Each child element is stored regardless of name or namespace. This is the
                    // only way policy content reaches the object.
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Non-element content such as text is handed to UnknownNode with an empty list
                    // of expected names.
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a Filter and keeps every child element in Any. With checkType set, an xsi:type
        /// naming EventFilter in the id10_Item namespace switches to Read6_EventFilter, so the
        /// result is that subtype. Any other unexpected type throws. Read9_Subscribe passes false,
        /// so a filter read through it is always a plain FilterType.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.FilterType Read7_FilterType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            
            if (checkType && !(xsiType == null)) {
                if (((xsiType.Name != this.id8_FilterType) 
                            || (xsiType.Namespace != this.id2_Item))) {
                    if (((xsiType.Name == this.id9_EventFilter) 
                                && (xsiType.Namespace == this.id10_Item))) {
                        // checkType is passed as false because the xsi:type has just been matched
                        // here.
                        return Read6_EventFilter(isNullable, false);
                    }
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.FilterType o = new Ion.Services.Web.OnVif.Common.FilterType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an EventFilter. Unlike the plain filter reader, it keeps attributes other than
        /// namespace declarations as XmlAttribute nodes in AnyAttr, and it keeps every child
        /// element in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EventFilter Read6_EventFilter(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            
            if (checkType && !(xsiType == null)) {
                if (((xsiType.Name != this.id9_EventFilter) 
                            || (xsiType.Namespace != this.id10_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EventFilter o = new Ion.Services.Web.OnVif.Common.EventFilter();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] attrs = null;
            int attrCount = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode turns the attribute the reader is on into an XmlAttribute.
                    // ParseWsdlArrayType then gets a chance to handle it if it is a WSDL arrayType
                    // attribute.
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrCount++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // An empty <EventFilter a="1"/> still keeps its attribute: AnyAttr is filled from the
            // attribute buffer, while Any stays null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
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
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an endpoint reference in the addressing namespace. Address, ReferenceParameters
        /// and Metadata are each mapped once, in any order. Other child elements, including
        /// repeats, go to Any, and attributes other than namespace declarations go to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.EndpointReferenceType Read5_EndpointReferenceType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            
            if (checkType && !(xsiType == null)) {
                if (((xsiType.Name != this.id11_EndpointReferenceType) 
                            || (xsiType.Namespace != this.id12_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.EndpointReferenceType o = new Ion.Services.Web.OnVif.Common.EndpointReferenceType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] attrs = null;
            int attrCount = 0;
            bool[] paramsRead = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrCount++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // For example, children Address, Metadata, Address fill Address and Metadata
                    // from the first two. The second Address lands in Any because paramsRead[0] is
                    // already set.
                    if (((paramsRead[0] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id13_Address)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id12_Item)))) {
                        o.Address = Read2_AttributedURIType(false, false);
                        paramsRead[0] = true;
                    }
                    else if (((paramsRead[1] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id14_ReferenceParameters)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id12_Item)))) {
                        o.ReferenceParameters = Read3_ReferenceParametersType(false, false);
                        paramsRead[1] = true;
                    }
                    else if (((paramsRead[2] == false) 
                                && ((object)(Reader.LocalName) == (object)(this.id15_Metadata)) 
                                && ((object)(Reader.NamespaceURI) == (object)(this.id12_Item)))) {
                        o.Metadata = Read4_MetadataType(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                        a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Non-element content of the reference is reported to UnknownNode with the
                    // three expected addressing names.
                    UnknownNode((object)o, "http://www.w3.org/2005/08/addressing:Address, http://www.w3.org/2005/08/addressing:Ref" +
                            "erenceParameters, http://www.w3.org/2005/08/addressing:Metadata");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Metadata content is open. No member is mapped; every child element goes to Any and every
        /// attribute other than a namespace declaration goes to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.MetadataType Read4_MetadataType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            
            if (checkType && !(xsiType == null)) {
                if (((xsiType.Name != this.id16_MetadataType) 
                            || (xsiType.Namespace != this.id12_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.MetadataType o = new Ion.Services.Web.OnVif.Common.MetadataType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] attrs = null;
            int attrCount = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrCount++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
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
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads ReferenceParameters the same open way as Metadata. The parameters survive only as
        /// raw XmlElement and XmlAttribute nodes in Any and AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ReferenceParametersType Read3_ReferenceParametersType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            
            if (checkType && !(xsiType == null)) {
                if (((xsiType.Name != this.id17_ReferenceParametersType) 
                            || (xsiType.Namespace != this.id12_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ReferenceParametersType o = new Ion.Services.Web.OnVif.Common.ReferenceParametersType();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] attrs = null;
            int attrCount = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrCount++] = attr;
                }
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an Address. The element's text becomes Value, attributes other than namespace
        /// declarations go to AnyAttr, and child elements are not stored anywhere. For an empty
        /// &lt;Address/&gt;, only AnyAttr is set and Value is not assigned.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AttributedURIType Read2_AttributedURIType(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            
            if (checkType && !(xsiType == null)) {
                if (((xsiType.Name != this.id18_AttributedURIType) 
                            || (xsiType.Namespace != this.id12_Item))) {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AttributedURIType o = new Ion.Services.Web.OnVif.Common.AttributedURIType();
            System.Xml.XmlAttribute[] attrs = null;
            int attrCount = 0;
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = (System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    attrs = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(attrs, attrCount, typeof(System.Xml.XmlAttribute))));
                    attrs[attrCount++] = attr;
                }
            }
            // AnyAttr is filled before the empty-element check, so attributes on a self-closing
            // Address are not lost.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // tmp7 is reset on every pass, and only the text-like branch assigns Value.
                string tmp7 = null;
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // A child element inside Address has no member to hold it, so it goes to
                    // UnknownNode and is not stored.
                    UnknownNode((object)o, "");
                }
                else if (((Reader.NodeType == System.Xml.XmlNodeType.Text) 
                            || ((Reader.NodeType == System.Xml.XmlNodeType.CDATA) 
                            || ((Reader.NodeType == System.Xml.XmlNodeType.Whitespace) 
                            || (Reader.NodeType == System.Xml.XmlNodeType.SignificantWhitespace))))) {
                    // ReadContentAsString reads a run of adjacent text, CDATA and whitespace as
                    // one string. Value is overwritten on each pass, so text split by a child
                    // element keeps only the last run. For example, a<x/>b ends with Value "b".
                    tmp7 = Reader.ReadContentAsString();
                    System.Console.WriteLine("%%%%%%%%% 1- {0}", tmp7);
                    o.Value = tmp7;
                    System.Console.WriteLine("%%%%%%%%% 2- {0}", o.Value);
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(attrs, attrCount, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Left empty because every type here is read directly by the Read methods above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name and namespace to the reader's NameTable and keeps the returned instances.
        /// This must use the same Reader the Read methods use. Otherwise the reference comparisons
        /// never match, and a valid Subscribe root would be rejected with an exception.
        /// </summary>
        protected override void InitIDs() {
            id5_Filter = Reader.NameTable.Add("Filter");
            id2_Item = Reader.NameTable.Add("http://docs.oasis-open.org/wsn/b-2");
            id18_AttributedURIType = Reader.NameTable.Add("AttributedUriType");
            id16_MetadataType = Reader.NameTable.Add("MetadataType");
            id11_EndpointReferenceType = Reader.NameTable.Add("EndpointReferenceType");
            id7_SubscriptionPolicy = Reader.NameTable.Add("SubscriptionPolicy");
            id3_Item = Reader.NameTable.Add("");
            id4_ConsumerReference = Reader.NameTable.Add("ConsumerReference");
            id14_ReferenceParameters = Reader.NameTable.Add("ReferenceParameters");
            id1_Subscribe = Reader.NameTable.Add("Subscribe");
            id12_Item = Reader.NameTable.Add("http://www.w3.org/2005/08/addressing");
            id17_ReferenceParametersType = Reader.NameTable.Add("ReferenceParametersType");
            id13_Address = Reader.NameTable.Add("Address");
            id9_EventFilter = Reader.NameTable.Add("EventFilter");
            id8_FilterType = Reader.NameTable.Add("FilterType");
            id15_Metadata = Reader.NameTable.Add("Metadata");
            id6_InitialTerminationTime = Reader.NameTable.Add("InitialTerminationTime");
            id10_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
        }
    }
}
