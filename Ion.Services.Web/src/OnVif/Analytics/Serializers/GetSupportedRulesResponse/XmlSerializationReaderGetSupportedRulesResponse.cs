/*
 * Turns an XML GetSupportedRulesResponse message into the object graph of types under
 * Ion.Services.Web.OnVif, reading forward from the base class's Reader. The public entry method
 * checks the root element and then hands control down a chain of private Read methods, one per
 * target type: the response, SupportedRules, ConfigDescription, the message and item-list
 * descriptions, the two item kinds and the Extension holders. Each of these methods checks any
 * xsi:type, consumes the attributes, walks the child elements in a loop and calls the next Read
 * method for each nested type. Element and namespace names are matched by reference against string
 * atoms that InitIDs stores in the id fields from the reader's NameTable, so InitIDs has to run
 * before any Read method. Repeating children are gathered with EnsureArrayIndex and trimmed with
 * ShrinkArray, while single-valued children are guarded by bool flags so that only their first
 * occurrence is read.
 */
namespace Ion.Services.Web.OnVif.Analytics.Serializers.GetSupportedRulesResponse {
    
    
    /// <summary>
    /// Reader for the whole response tree; its methods share only the base class's Reader position
    /// and the atom fields below, so one instance handles one document at a time.
    /// </summary>
    public class XmlSerializationReaderGetSupportedRulesResponse : global::System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the NameTable atom for one element, attribute, type or namespace
        /// name; the Read methods compare reader names to these with object reference equality,
        /// which only works because both come from the same NameTable.
        /// </summary>
        private string id3_Item;
        
        private string id10_ConfigDescription;
        
        private string id25_Type;
        
        private string id13_Messages;
        
        private string id6_RuleContentSchemaLocation;
        
        private string id15_IsProperty;
        
        private string id11_Name;
        
        private string id7_RuleDescription;
        
        private string id4_SupportedRules;
        
        private string id12_Parameters;
        
        private string id23_ElementItemDescription;
        
        private string id16_Source;
        
        private string id19_ParentTopic;
        
        private string id9_SupportedRulesExtension;
        
        private string id8_Extension;
        
        private string id14_ConfigDescriptionExtension;
        
        private string id20_MessageDescriptionExtension;
        
        private string id5_Item;
        
        private string id21_ItemListDescription;
        
        private string id1_GetSupportedRulesResponse;
        
        private string id24_ItemListDescriptionExtension;
        
        private string id22_SimpleItemDescription;
        
        private string id18_Data;
        
        private string id17_Key;
        
        private string id2_Item;
        
        /// <summary>
        /// Public entry point: returns the parsed response, or null when the first content node is
        /// not an element; a root element with any other name or namespace throws instead.
        /// </summary>
        public object Read14_GetSupportedRulesResponse() {
            object o = null;
            // Skips the XML declaration, comments and whitespace so that NodeType reflects the
            // first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // The root must be GetSupportedRulesResponse in the namespace held by id2_Item,
                // the analytics WSDL namespace; a matching local name in another namespace fails
                // this test.
                if (((object)(Reader.LocalName) == (object)(this.id1_GetSupportedRulesResponse) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))) {
                    // isNullable is false, so xsi:nil is not checked here; checkType is true, so a
                    // root with a foreign xsi:type is rejected inside the callee.
                    o = this.Read13_GetSupportedRulesResponse(false, true);
                }
                else {
                    // Any other root element is fatal rather than skipped, so callers get an
                    // exception for a mismatched message.
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // Non-element content is reported through the unknown-node path together with the
                // expected name, and o stays null for the return.
                this.UnknownNode(null, @"http://www.onvif.org/ver20/analytics/wsdl:GetSupportedRulesResponse");
            }
            return o;
        }
        
        /// <summary>
        /// Builds the response object: checks xsi:type, rejects attributes, then reads at most one
        /// SupportedRules child; other children are reported and skipped.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse Read13_GetSupportedRulesResponse(bool isNullable, bool checkType) {
            // GetXsiType reads the xsi:type attribute, if present, before the attributes are
            // walked below.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            // Every caller in this reader passes false, so ReadNull is not reached and isNull
            // stays false.
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                // An absent xsi:type is accepted, as is one naming exactly the expected type in
                // the expected namespace; any other declared type throws
                // CreateUnknownTypeException.
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id3_Item) 
                            && (object)(xsiType.Namespace) == (object)(this.id2_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse o = new global::Ion.Services.Web.OnVif.Analytics.GetSupportedRulesResponse();
            // One flag, set once SupportedRules has been read, so that a second SupportedRules
            // element goes to UnknownNode instead of replacing the first.
            bool[] paramsRead = new bool[1];
            // This type keeps no attributes: namespace declarations are passed over, and every
            // other attribute is handed to UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // Returns the reader from the attributes to the element node itself, which the
            // IsEmptyElement test and ReadStartElement both need.
            Reader.MoveToElement();
            // A self-closing element such as <GetSupportedRulesResponse/> has no end tag, so Skip
            // consumes it and the object is returned with SupportedRules unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            // Consumes the start tag; MoveToContent then steps over whitespace and comments so
            // that the loop sees the first child or the end tag.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            // ReaderCount is recorded so that CheckReaderCount can tell whether an iteration moved
            // the reader at all.
            int readerCount0 = base.ReaderCount;
            // Loops until the closing tag of this element; the None test stops the loop at end of
            // input instead of spinning on a truncated document.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id4_SupportedRules) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id2_Item))))) {
                        o.SupportedRules = this.Read12_SupportedRules(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        // Unexpected or repeated children are passed to UnknownNode with the
                        // expected name, which consumes the node so the loop moves forward.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/analytics/wsdl:SupportedRules");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver20/analytics/wsdl:SupportedRules");
                }
                Reader.MoveToContent();
                // Guards against a loop that stops advancing the reader, using the counters
                // captured before the loop.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Consumes this element's end tag so that the caller's loop resumes at the next
            // sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds SupportedRules: unmatched attributes are kept as XmlAttribute nodes, while the
        /// RuleContentSchemaLocation and RuleDescription children may repeat in any order and
        /// Extension is read once.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.SupportedRules Read12_SupportedRules(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id4_SupportedRules) 
                            && (object)(xsiType.Namespace) == (object)(this.id5_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.SupportedRules o = new global::Ion.Services.Web.OnVif.Common.SupportedRules();
            // a_6/ca_6 and a_7/ca_7 are growable buffers and their filled counts for the two
            // repeating children; ca counts items, not buffer length.
            string[] a_6 = null;
            int ca_6 = 0;
            global::Ion.Services.Web.OnVif.Common.ConfigDescription[] a_7 = null;
            int ca_7 = 0;
            // Despite its name this buffer collects unmatched attributes for AnyAttr, and pLength
            // counts them.
            global::System.Xml.XmlAttribute[] paramsRead = null;
            int pLength = 0;
            // Only slot 2 is used in this method, for Extension.
            bool[] paramsRead0 = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the current attribute, with its value, into an
                    // XmlAttribute that outlives the reader position.
                    System.Xml.XmlAttribute p = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    // Hands the copied attribute to the base class's wsdl:arrayType handling
                    // before it is stored.
                    ParseWsdlArrayType(p);
                    // EnsureArrayIndex returns a buffer with room at index pLength, growing or
                    // first creating it as needed, so the store below cannot overrun.
                    paramsRead = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(paramsRead, pLength, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pLength++] = p;
                }
            }
            // The nullable flag passed to ShrinkArray lets a list that received no items stay null
            // instead of becoming an empty array.
            o.RuleContentSchemaLocation = ((string[])(ShrinkArray(a_6, ca_6, typeof(string), true)));
            o.RuleDescription = ((global::Ion.Services.Web.OnVif.Common.ConfigDescription[])(ShrinkArray(a_7, ca_7, typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescription), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing SupportedRules the members set just above are final: both lists
            // stay null and AnyAttr keeps only the attributes read.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.RuleContentSchemaLocation = ((string[])(ShrinkArray(a_6, ca_6, typeof(string), true)));
                o.RuleDescription = ((global::Ion.Services.Web.OnVif.Common.ConfigDescription[])(ShrinkArray(a_7, ca_7, typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescription), true)));
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            // Children may come in any order; each branch below adds to its own list, so
            // interleaved RuleDescription and RuleContentSchemaLocation elements are kept in
            // document order within their own list.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((object)(Reader.LocalName) == (object)(this.id6_RuleContentSchemaLocation) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) {
                        a_6 = ((string[])(EnsureArrayIndex(a_6, ca_6, typeof(string))));
                        // The element text goes through CollapseWhitespace before it is stored;
                        // ReadElementString also moves the reader past the element.
                        a_6[ca_6++] = CollapseWhitespace(Reader.ReadElementString());
                    }
                    else if ((object)(Reader.LocalName) == (object)(this.id7_RuleDescription) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) {
                        a_7 = ((global::Ion.Services.Web.OnVif.Common.ConfigDescription[])(EnsureArrayIndex(a_7, ca_7, typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescription))));
                        // Example: three RuleDescription children leave ca_7 at 3, and ShrinkArray
                        // below trims the buffer to a three-element array.
                        a_7[ca_7++] = this.Read10_ConfigDescription(false, true);
                    }
                    else if (((!paramsRead0[2] && ((object)(Reader.LocalName) == (object)(this.id8_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        o.Extension = this.Read11_SupportedRulesExtension(false, true);
                        paramsRead0[2] = true;
                    }
                    else {
                        // Unknown elements in this namespace or any other are reported with the
                        // list of expected names and skipped rather than failing the parse.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:RuleContentSchemaLocation, http://www.onvif.org/ver10/schema:RuleDescription, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:RuleContentSchemaLocation, http://www.onvif.org/ver10/schema:RuleDescription, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The buffers are trimmed to their counts only now, after the loop, because items may
            // still be added until the end tag is reached.
            o.RuleContentSchemaLocation = ((string[])(ShrinkArray(a_6, ca_6, typeof(string), true)));
            o.RuleDescription = ((global::Ion.Services.Web.OnVif.Common.ConfigDescription[])(ShrinkArray(a_7, ca_7, typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescription), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds SupportedRulesExtension, which keeps all its child elements as raw XmlElement
        /// nodes in Any and accepts no attributes.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.SupportedRulesExtension Read11_SupportedRulesExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id9_SupportedRulesExtension) 
                            && (object)(xsiType.Namespace) == (object)(this.id5_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.SupportedRulesExtension o = new global::Ion.Services.Web.OnVif.Common.SupportedRulesExtension();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            // This flag array is not consulted here; every child element is captured regardless of
            // name or namespace.
            bool[] paramsRead = new bool[1];
            // Non-namespace attributes go to UnknownNode and are not stored, unlike the AnyAttr
            // handling in SupportedRules.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // An empty Extension yields Any as null, because nothing was buffered and ShrinkArray
            // is told the array is nullable.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    // ReadXmlNode(false) reads the whole child subtree into a detached node and
                    // advances past it, so content of any schema is kept intact.
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text and other non-element content between the children is reported and
                    // skipped; only elements are kept.
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Example: two vendor child elements give ca_0 = 2 and an Any array of exactly two
            // XmlElement nodes in document order.
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds ConfigDescription: the Name attribute becomes a qualified name, other attributes
        /// go to AnyAttr, Parameters and Extension are read once each, and Messages may repeat.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ConfigDescription Read10_ConfigDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id10_ConfigDescription) 
                            && (object)(xsiType.Namespace) == (object)(this.id5_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ConfigDescription o = new global::Ion.Services.Web.OnVif.Common.ConfigDescription();
            global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[] a_1 = null;
            int ca_1 = 0;
            global::System.Xml.XmlAttribute[] paramsRead = null;
            int pLength = 0;
            // Slots 0, 2 and 3 guard Parameters, Extension and the Name attribute; the remaining
            // slots are not touched here.
            bool[] paramsRead0 = new bool[5];
            while (Reader.MoveToNextAttribute()) {
                // Only the first Name attribute in the namespace held by id3_Item is taken as the
                // name; a repeat, or a Name in another namespace, is kept in AnyAttr instead.
                if (!paramsRead0[3] && ((object)(Reader.LocalName) == (object)(this.id11_Name) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    // ToXmlQualifiedName splits a prefix:local value and resolves the prefix
                    // against the namespaces in scope on the reader, so the value's prefix must be
                    // declared on this element or an ancestor.
                    o.Name = this.ToXmlQualifiedName(Reader.Value);
                    paramsRead0[3] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute p = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(p);
                    paramsRead = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(paramsRead, pLength, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pLength++] = p;
                }
            }
            // Messages is set to null here, ahead of the empty-element check, so that a
            // self-closing ConfigDescription returns with that member already assigned.
            o.Messages = ((global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[])(ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Messages = ((global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[])(ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages), true)));
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Parameters is read through the shared ItemListDescription reader, the same
                    // one used for a message's Source, Key and Data.
                    if (((!paramsRead0[0] && ((object)(Reader.LocalName) == (object)(this.id12_Parameters) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        o.Parameters = this.Read5_ItemListDescription(false, true);
                        paramsRead0[0] = true;
                    }
                    else if ((object)(Reader.LocalName) == (object)(this.id13_Messages) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) {
                        a_1 = ((global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[])(EnsureArrayIndex(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages))));
                        a_1[ca_1++] = this.Read8_ConfigDescriptionMessages(false, true);
                    }
                    else if (((!paramsRead0[2] && ((object)(Reader.LocalName) == (object)(this.id8_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        // The nested Extension uses its own reader type,
                        // ConfigDescriptionExtension, not the SupportedRules one.
                        o.Extension = this.Read9_ConfigDescriptionExtension(false, true);
                        paramsRead0[2] = true;
                    }
                    else {
                        // Besides unknown names, a second Parameters or Extension lands here
                        // because its flag is already set.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters, http://www.onvif.org/ver10/schema:Messages, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters, http://www.onvif.org/ver10/schema:Messages, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Messages is trimmed to ca_1 entries after the loop; with no Messages children it
            // ends up null.
            o.Messages = ((global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages[])(ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds ConfigDescriptionExtension by the same steps as the other Extension readers: no
        /// attributes are kept, and every child element is captured whole into Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ConfigDescriptionExtension Read9_ConfigDescriptionExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id14_ConfigDescriptionExtension) 
                            && (object)(xsiType.Namespace) == (object)(this.id5_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ConfigDescriptionExtension o = new global::Ion.Services.Web.OnVif.Common.ConfigDescriptionExtension();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Any attribute other than a namespace declaration is reported and dropped, since this
            // type has no AnyAttr member.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    // Each child element, whatever its name, is read as a complete XmlElement and
                    // appended in document order.
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Any stays null when the element had no child elements, because the buffer was never
            // created.
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds ConfigDescriptionMessages: reads the IsProperty attribute, keeps other
        /// attributes, and reads Source, Key, Data, Extension and ParentTopic once each, in any
        /// order.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages Read8_ConfigDescriptionMessages(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id3_Item) 
                            && (object)(xsiType.Namespace) == (object)(this.id5_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages o = new global::Ion.Services.Web.OnVif.Common.ConfigDescriptionMessages();
            global::System.Xml.XmlAttribute[] paramsRead = null;
            int pLength = 0;
            // Slots 0–3 guard Source, Key, Data and Extension, slot 4 the IsProperty attribute,
            // and slot 6 ParentTopic; slot 5 is not used here.
            bool[] paramsRead0 = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                // Like Name in ConfigDescription, only the first IsProperty in the namespace held
                // by id3_Item is parsed; others fall into AnyAttr.
                if (!paramsRead0[4] && ((object)(Reader.LocalName) == (object)(this.id15_IsProperty) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    // XmlConvert.ToBoolean accepts "true", "false", "1" and "0", with surrounding
                    // whitespace allowed; any other value throws a FormatException and aborts the
                    // whole read.
                    o.IsProperty = System.Xml.XmlConvert.ToBoolean(Reader.Value);
                    // Marks the flag as present, so a missing IsProperty stays distinguishable
                    // from an explicit false.
                    o.IsPropertySpecified = true;
                    paramsRead0[4] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute p = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(p);
                    paramsRead = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(paramsRead, pLength, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pLength++] = p;
                }
            }
            // Assigned before the empty-element check so that a self-closing message still carries
            // the attributes it had.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Source, Key and Data are all ItemListDescription values parsed by the same
                    // method; only the element name tells them apart.
                    if (((!paramsRead0[0] && ((object)(Reader.LocalName) == (object)(this.id16_Source) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        o.Source = this.Read5_ItemListDescription(false, true);
                        paramsRead0[0] = true;
                    }
                    else if (((!paramsRead0[1] && ((object)(Reader.LocalName) == (object)(this.id17_Key) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        o.Key = this.Read5_ItemListDescription(false, true);
                        paramsRead0[1] = true;
                    }
                    else if (((!paramsRead0[2] && ((object)(Reader.LocalName) == (object)(this.id18_Data) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        o.Data = this.Read5_ItemListDescription(false, true);
                        paramsRead0[2] = true;
                    }
                    else if (((!paramsRead0[3] && ((object)(Reader.LocalName) == (object)(this.id8_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        o.Extension = this.Read6_MessageDescriptionExtension(false, true);
                        paramsRead0[3] = true;
                    }
                    else if (((!paramsRead0[6] && ((object)(Reader.LocalName) == (object)(this.id19_ParentTopic) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        // ParentTopic keeps the raw element text as a string, with no whitespace
                        // handling, unlike RuleContentSchemaLocation.
                        o.ParentTopic = Reader.ReadElementString();
                        paramsRead0[6] = true;
                    }
                    else {
                        // Example: two Key elements in one message keep the first in o.Key, and
                        // the second is reported here and skipped.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Key, http://www.onvif.org/ver10/schema:Data, http://www.onvif.org/ver10/schema:Extension, http://www.onvif.org/ver10/schema:ParentTopic");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Source, http://www.onvif.org/ver10/schema:Key, http://www.onvif.org/ver10/schema:Data, http://www.onvif.org/ver10/schema:Extension, http://www.onvif.org/ver10/schema:ParentTopic");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Only AnyAttr needs assigning after the loop, since every child member here is
            // single-valued and was set directly.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds MessageDescriptionExtension: attributes are rejected through UnknownNode and
        /// every child element is kept as an XmlElement in Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.MessageDescriptionExtension Read6_MessageDescriptionExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id20_MessageDescriptionExtension) 
                            && (object)(xsiType.Namespace) == (object)(this.id5_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.MessageDescriptionExtension o = new global::Ion.Services.Web.OnVif.Common.MessageDescriptionExtension();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Namespace declarations are the only attributes passed over silently.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    // ReadXmlNode(false) keeps the entire element subtree, so unknown extension
                    // content is preserved rather than lost.
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // Any holds exactly ca_0 elements, or is null if there were none.
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds ItemListDescription: keeps unmatched attributes, collects repeating
        /// SimpleItemDescription and ElementItemDescription children, and reads one Extension.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ItemListDescription Read5_ItemListDescription(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id21_ItemListDescription) 
                            && (object)(xsiType.Namespace) == (object)(this.id5_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ItemListDescription o = new global::Ion.Services.Web.OnVif.Common.ItemListDescription();
            global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[] a_0 = null;
            int ca_0 = 0;
            global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[] a_1 = null;
            int ca_1 = 0;
            global::System.Xml.XmlAttribute[] paramsRead = null;
            int pLength = 0;
            // Only slot 2 is used here, for Extension; the two item lists repeat and need no flag.
            bool[] paramsRead0 = new bool[4];
            // Every attribute apart from namespace declarations is copied into the AnyAttr buffer,
            // since this type defines no attributes of its own.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute p = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(p);
                    paramsRead = ((global::System.Xml.XmlAttribute[])(EnsureArrayIndex(paramsRead, pLength, typeof(System.Xml.XmlAttribute))));
                    paramsRead[pLength++] = p;
                }
            }
            // Both item lists start as null here and are only replaced after the child loop, or in
            // the empty-element branch.
            o.SimpleItemDescription = ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription), true)));
            o.ElementItemDescription = ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])(ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.SimpleItemDescription = ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription), true)));
                o.ElementItemDescription = ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])(ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription), true)));
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // SimpleItemDescription children are handled by Read2_Item, and
                    // ElementItemDescription children by Read3_Item below.
                    if ((object)(Reader.LocalName) == (object)(this.id22_SimpleItemDescription) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) {
                        a_0 = ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])(EnsureArrayIndex(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription))));
                        // Example: SimpleItemDescription, ElementItemDescription,
                        // SimpleItemDescription gives ca_0 = 2 and ca_1 = 1, each list keeping its
                        // own document order.
                        a_0[ca_0++] = this.Read2_Item(false, true);
                    }
                    else if ((object)(Reader.LocalName) == (object)(this.id23_ElementItemDescription) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item)) {
                        a_1 = ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])(EnsureArrayIndex(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription))));
                        a_1[ca_1++] = this.Read3_Item(false, true);
                    }
                    else if (((!paramsRead0[2] && ((object)(Reader.LocalName) == (object)(this.id8_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(this.id5_Item))))) {
                        // The list's Extension is read by Read4_ItemListDescriptionExtension, once
                        // at most.
                        o.Extension = this.Read4_ItemListDescriptionExtension(false, true);
                        paramsRead0[2] = true;
                    }
                    else {
                        // Unexpected children and a repeated Extension are reported and skipped
                        // here; the loop then continues with the next sibling.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItemDescription, http://www.onvif.org/ver10/schema:ElementItemDescription, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItemDescription, http://www.onvif.org/ver10/schema:ElementItemDescription, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The final trims after the loop replace the values assigned before the loop with
            // arrays sized to the counts read.
            o.SimpleItemDescription = ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription[])(ShrinkArray(a_0, ca_0, typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription), true)));
            o.ElementItemDescription = ((global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription[])(ShrinkArray(a_1, ca_1, typeof(global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray(paramsRead, pLength, typeof(global::System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds ItemListDescriptionExtension: rejects attributes through UnknownNode and stores
        /// each child element whole in Any.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension Read4_ItemListDescriptionExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id24_ItemListDescriptionExtension) 
                            && (object)(xsiType.Namespace) == (object)(this.id5_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension o = new global::Ion.Services.Web.OnVif.Common.ItemListDescriptionExtension();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    a_0 = ((global::System.Xml.XmlElement[])(this.EnsureArrayIndex(a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    // Each child element is read as a detached XmlElement; the buffer grows as
                    // needed so there is no fixed limit on the count.
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // With no child elements, Any comes back null rather than empty.
            o.Any = ((global::System.Xml.XmlElement[])(this.ShrinkArray(a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds ItemListDescriptionElementItemDescription from its Name and Type attributes; the
        /// element has no child content, and any children are skipped.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription Read3_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id3_Item) 
                            && (object)(xsiType.Namespace) == (object)(this.id5_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription o = new global::Ion.Services.Web.OnVif.Common.ItemListDescriptionElementItemDescription();
            // Slot 0 guards Name and slot 1 guards Type, so a repeated attribute is reported, not
            // read twice.
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id11_Name) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    // Name is stored as the plain attribute text, while Type below is resolved as
                    // a qualified name.
                    o.Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (((!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id25_Type) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // Type must be a prefix:local value whose prefix is declared in scope, since
                    // ToXmlQualifiedName resolves it against the reader's namespaces.
                    o.Type = ToXmlQualifiedName(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)), @":Name, :Type");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = base.ReaderCount;
            // The loop only drains content; child elements and text alike go to UnknownNode, which
            // consumes each one.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), @"");
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // ReadEndElement closes the item so that the ItemListDescription loop continues at the
            // next sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Builds ItemListDescriptionSimpleItemDescription with the same steps as the element item:
        /// Name as text, Type as a qualified name, and no children kept.
        /// </summary>
        private global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription Read2_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(this.id3_Item) 
                            && (object)(xsiType.Namespace) == (object)(this.id5_Item)))
                    {}
                else {
                    throw this.CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription o = new global::Ion.Services.Web.OnVif.Common.ItemListDescriptionSimpleItemDescription();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // The first unqualified Name wins; a repeated Name attribute fails the flag check
                // and is reported as unknown.
                if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(this.id11_Name) && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))) {
                    o.Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (((!paramsRead[1] && ((object)(Reader.LocalName) == (object)(this.id25_Type) 
                            && (object)(Reader.NamespaceURI) == (object)(this.id3_Item))))) {
                    // Type is resolved to an XmlQualifiedName using the namespace declarations in
                    // scope at this element.
                    o.Type = ToXmlQualifiedName(Reader.Value);
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)), @":Name, :Type");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            // Any child content is consumed through UnknownNode until the end tag, leaving the
            // object's values as read from the attributes.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), @"");
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No read callbacks are registered, so each type is read only through the direct Read
        /// method calls above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Atomizes every name the Read methods compare against; the reader must already be set,
        /// and the atoms must come from its own NameTable for the reference comparisons to match.
        /// </summary>
        protected override void InitIDs() {
            this.id3_Item = Reader.NameTable.Add(@"");
            this.id10_ConfigDescription = Reader.NameTable.Add(@"ConfigDescription");
            this.id25_Type = Reader.NameTable.Add(@"Type");
            this.id13_Messages = Reader.NameTable.Add(@"Messages");
            this.id6_RuleContentSchemaLocation = Reader.NameTable.Add(@"RuleContentSchemaLocation");
            this.id15_IsProperty = Reader.NameTable.Add(@"IsProperty");
            this.id11_Name = Reader.NameTable.Add(@"Name");
            this.id7_RuleDescription = Reader.NameTable.Add(@"RuleDescription");
            this.id4_SupportedRules = Reader.NameTable.Add(@"SupportedRules");
            this.id12_Parameters = Reader.NameTable.Add(@"Parameters");
            this.id23_ElementItemDescription = Reader.NameTable.Add(@"ElementItemDescription");
            this.id16_Source = Reader.NameTable.Add(@"Source");
            this.id19_ParentTopic = Reader.NameTable.Add(@"ParentTopic");
            this.id9_SupportedRulesExtension = Reader.NameTable.Add(@"SupportedRulesExtension");
            this.id8_Extension = Reader.NameTable.Add(@"Extension");
            this.id14_ConfigDescriptionExtension = Reader.NameTable.Add(@"ConfigDescriptionExtension");
            this.id20_MessageDescriptionExtension = Reader.NameTable.Add(@"MessageDescriptionExtension");
            // This atom is the namespace of the schema types and all their child elements, checked
            // wherever id5_Item appears.
            this.id5_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            this.id21_ItemListDescription = Reader.NameTable.Add(@"ItemListDescription");
            this.id1_GetSupportedRulesResponse = Reader.NameTable.Add(@"GetSupportedRulesResponse");
            this.id24_ItemListDescriptionExtension = Reader.NameTable.Add(@"ItemListDescriptionExtension");
            this.id22_SimpleItemDescription = Reader.NameTable.Add(@"SimpleItemDescription");
            this.id18_Data = Reader.NameTable.Add(@"Data");
            this.id17_Key = Reader.NameTable.Add(@"Key");
            // This atom is the namespace of the root GetSupportedRulesResponse element and its
            // SupportedRules child, distinct from the schema namespace above.
            this.id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/analytics/wsdl");
        }
    }
}
