/*
 * Turns the XML of an ONVIF media GetCompatibleVideoAnalyticsConfigurationsResponse into its
 * object graph. Read75_Item is the entry point, and each private Read method parses one element
 * type. Control descends in this order: response, then each VideoAnalyticsConfiguration, then its
 * analytics-engine and rule-engine parts, then their Config entries, then each Config's ItemList
 * with its items and extensions. Every method reads from the shared base-class Reader and compares
 * names by reference against the id fields that InitIDs fills from the reader's NameTable. Content
 * that is not mapped is either kept as raw XmlElement or XmlAttribute nodes in Any or AnyAttr, or
 * passed to UnknownNode.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetCompatibleVideoAnalyticsConfigurationsResponse {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The XmlSerializationReader base class supplies Reader, Document and the helpers used here
    /// (UnknownNode, EnsureArrayIndex, ShrinkArray, CheckReaderCount, ReadXmlNode, ReadEndElement).
    /// It calls InitIDs before any Read method is used.
    /// </summary>
    public class XmlSerializationReaderGetCompatibleVideoAnalyticsConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each id field holds the instance of a name string that InitIDs got back from
        /// Reader.NameTable. Because the reader returns LocalName and NamespaceURI from the same
        /// table, one element or attribute name always maps to one string instance. That is why the
        /// Read methods can test names with (object) reference equality instead of string
        /// comparison. Until InitIDs has run, every field is null and no name test can match.
        /// </summary>
        private string id7_token;
        
        private string id15_Config;
        
        private string id22_Value;
        
        private string id23_AnalyticsModule;
        
        private string id24_Item;
        
        private string id5_VideoAnalyticsConfiguration;
        
        /// <summary>
        /// Local name of the root element that Read75_Item accepts.
        /// </summary>
        private string id1_Item;
        
        private string id11_RuleEngineConfiguration;
        
        private string id20_ElementItem;
        
        private string id16_Type;
        
        private string id13_Extension;
        
        private string id14_Item;
        
        /// <summary>
        /// Used in two ways: as the namespace that unqualified attributes (token, Name, Type,
        /// Value) must carry, and as the xsi:type name that Read74, Read8 and Read7 accept when
        /// type checking is on.
        /// </summary>
        private string id3_Item;
        
        /// <summary>
        /// ONVIF media WSDL namespace. Only the root element and its Configurations children must
        /// be in it.
        /// </summary>
        private string id2_Item;
        
        private string id4_Configurations;
        
        private string id19_SimpleItem;
        
        private string id17_Parameters;
        
        private string id8_Name;
        
        private string id9_UseCount;
        
        private string id21_ItemListExtension;
        
        private string id10_AnalyticsEngineConfiguration;
        
        private string id12_Rule;
        
        private string id18_ItemList;
        
        /// <summary>
        /// ONVIF schema namespace. Every element below Configurations, and every xsi:type name
        /// checked from Read73 down, must be in it.
        /// </summary>
        private string id6_Item;
        
        /// <summary>
        /// Public entry point. It returns the parsed response as object, or null when the reader is
        /// not on an element. A caller casts the result to
        /// GetCompatibleVideoAnalyticsConfigurationsResponse.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            // Skips any leading whitespace, comments or XML declaration, so the test below sees
            // the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Both the local name and the namespace must match. A root with the right name in
                // another namespace is rejected, just as a wrong name is.
                if (((object)(Reader.LocalName) == (object)(id1_Item) 
                            && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read74_Item(false, false);
                }
                else {
                    // A root element that is not the expected response aborts deserialization with
                    // an exception, not with a null result.
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node here, such as the end of an empty input, is reported as
                // unknown. o stays null, so the method returns null.
                UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetCompatibleVideoAnalyticsConfigurationsResponse");
            }
            return o;
        }
        
        /// <summary>
        /// Parses the response element into a new response object. Every call in this file passes
        /// false for both isNullable and checkType, so the xsi:nil and xsi:type checks at the top
        /// are skipped here. The same holds for every Read method below.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            // The xsi:type is read only when type checking is asked for. A missing type, or one
            // naming the response type in the media namespace, passes; any other type throws.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            // With isNullable set, an xsi:nil="true" element yields null before any object is
            // built.
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id3_Item) 
                            && (object)(xsiType.Namespace) == (object)(id2_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse o;
            o = new Ion.Services.Web.OnVif.Media.GetCompatibleVideoAnalyticsConfigurationsResponse();
            // a_0 is a growing buffer of parsed configurations, and ca_0 counts how many of its
            // slots are in use. The buffer may be longer than the count until ShrinkArray trims
            // it.
            Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[] a_0 = null;
            int ca_0 = 0;
            // paramsRead is allocated but never read in this method. The Configurations list may
            // repeat, so no once-only flag is needed.
            bool[] paramsRead = new bool[1];
            // The response type maps no attributes. Every attribute except namespace declarations
            // goes to UnknownNode, which raises the serializer's unknown-attribute handling.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // The attribute loop left the reader on an attribute. Moving back to the element is
            // needed before IsEmptyElement and ReadStartElement can be used.
            Reader.MoveToElement();
            // A self-closing element such as <GetCompatibleVideoAnalyticsConfigurationsResponse/>
            // has no end tag. It must be skipped here, because ReadEndElement below would fail on
            // it.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                // ShrinkArray with its nullable flag set leaves the never-allocated buffer as
                // null. A response with no configurations therefore gets a null Configurations,
                // not an empty array.
                o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration), true)));
                return o;
            }
            // Consumes the start tag. MoveToContent then lands on the first child element, text or
            // end tag, skipping whitespace and comments.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These counters let CheckReaderCount, which runs at the end of each pass, detect a
            // loop that stops moving the reader forward instead of spinning forever.
            int whileIterations17 = 0;
            int readerCount17 = ReaderCount;
            // The loop runs until the parent's end tag. None stops it at the end of the input, so
            // a truncated document does not loop.
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if (((object)(Reader.LocalName) == (object)(id4_Configurations) 
                                && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        // EnsureArrayIndex returns a_0 unchanged while slot ca_0 exists, and
                        // otherwise a larger copy. With 3 items, slots 0, 1 and 2 are filled and
                        // ca_0 ends at 3.
                        a_0 = ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration))));
                        a_0[ca_0++] = Read73_VideoAnalyticsConfiguration(false, false);
                    }
                    else {
                        // Elements that are not Configurations in the media namespace are reported
                        // and skipped. The string names the expected element for the diagnostic
                        // message.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    // Text or other non-element content inside the response is reported as unknown
                    // in the same way.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                Reader.MoveToContent();
                // Runs after every pass. It compares ReaderCount with the value saved before the
                // loop to catch a pass that consumed nothing.
                CheckReaderCount(ref whileIterations17, ref readerCount17);
            }
            // The final trim makes the array exactly as long as the number of configurations read.
            // For example, 3 elements give a length-3 array no matter how large the buffer grew.
            o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration), true)));
            // Consumes the response end tag, leaving the reader after the element for the caller.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses one configuration element. The token attribute and the Name, UseCount,
        /// AnalyticsEngineConfiguration and RuleEngineConfiguration children go to their own
        /// properties. Every other non-namespace attribute is kept in AnyAttr and every other child
        /// element in Any, so content this class does not map survives as raw XML.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration Read73_VideoAnalyticsConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id5_VideoAnalyticsConfiguration) 
                            && (object)(xsiType.Namespace) == (object)(id6_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration();
            System.Xml.XmlElement[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            // Only slots 0 to 4 are used. Each flag marks that a single-valued member has already
            // been filled. A repeat of that member then fails its branch and is handled as
            // unmapped content.
            bool[] paramsRead = new bool[7];
            // Attributes are read before the body because XmlReader exposes them only while it is
            // positioned on the start tag.
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(id7_token) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    // token must be unqualified. The same local name with a namespace prefix falls
                    // through to the AnyAttr branch.
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Document.ReadNode copies the current attribute into an XmlAttribute owned by
                    // the base class's XmlDocument, so it outlives the reader position. It is then
                    // passed through ParseWsdlArrayType and appended to the a_3 buffer.
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_3 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ca_3++] = attr;
                }
            }
            // These early assignments are overwritten on both exit paths below, which assign again
            // from the final buffers.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing configuration keeps only its attributes. Any stays null, because
            // ShrinkArray leaves an unallocated buffer null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations18 = 0;
            int readerCount18 = ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Name is taken once. ReadElementString returns the text content and moves
                    // past the end tag, and it throws if the element has child elements.
                    if (!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id8_Name) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id9_UseCount) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // XmlConvert.ToInt32 parses the text as an xs:int. "3" gives 3, while
                        // "abc" throws a FormatException and "3000000000" throws an
                        // OverflowException, and either exception ends the whole read.
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] 
                                && ((object)(Reader.LocalName) == (object)(id10_AnalyticsEngineConfiguration) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // Both nested readers consume their element, end tag included, so the loop
                        // resumes on the next sibling.
                        o.AnalyticsEngineConfiguration = Read59_AnalyticsEngineConfiguration(false, false);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] 
                                && ((object)(Reader.LocalName) == (object)(id11_RuleEngineConfiguration) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.RuleEngineConfiguration = Read72_RuleEngineConfiguration(false, false);
                        paramsRead[4] = true;
                    }
                    else {
                        // Unlike the other types, unmatched child elements here are not reported.
                        // Whole subtrees are captured with ReadXmlNode, and that includes a second
                        // Name or UseCount, because their flags are already set.
                        a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                        a_2[ca_2++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                    }
                }
                else {
                    // Only non-element content reaches UnknownNode here, since every element child
                    // is either mapped or captured.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:AnalyticsEngineConfiguration, http://www.onvif.org/ver10/schema:RuleEngineConfiguration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations18, ref readerCount18);
            }
            // The final assignments use the completed buffers, so Any and AnyAttr list unmapped
            // nodes in document order.
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses a rule-engine configuration. Rule elements may repeat and each becomes a Config
        /// read by Read11_Config. At most one Extension is taken, attributes are kept in AnyAttr,
        /// and other elements are reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RuleEngineConfiguration Read72_RuleEngineConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id11_RuleEngineConfiguration) 
                            && (object)(xsiType.Namespace) == (object)(id6_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RuleEngineConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.RuleEngineConfiguration();
            Ion.Services.Web.OnVif.Common.Config[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            // Only slot 1, the Extension flag, is used. Rule is a list and so has no flag.
            bool[] paramsRead = new bool[3];
            // Every attribute except namespace declarations is kept, since this type maps none by
            // name.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            // Rule and AnyAttr are assigned here and again on each exit path. The later assignment
            // holds the final buffers, and an absent list remains null.
            o.Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations19 = 0;
            int readerCount19 = ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Rule is tested before Extension, so an element named Rule always goes to the
                    // list, however many come.
                    if (((object)(Reader.LocalName) == (object)(id12_Rule) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.Config[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a_0[ca_0++] = Read11_Config(false, false);
                    }
                    else if (!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id13_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // Read71_Item returns a new extension object holding the Extension
                        // element's children as raw XML.
                        o.Extension = Read71_Item(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        // A second Extension, and any other element, is reported and skipped here
                        // rather than stored.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Rule, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Rule, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations19, ref readerCount19);
            }
            // With no Rule children, ca_0 stays 0 and a_0 stays null, so Rule ends up null.
            o.Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses a rule-engine Extension element. It accepts no attributes and keeps every child
        /// element, whatever its name or namespace, as a raw XmlElement in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension Read71_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id14_Item) 
                            && (object)(xsiType.Namespace) == (object)(id6_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Any attribute other than a namespace declaration is reported as unknown, not kept.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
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
            int whileIterations20 = 0;
            int readerCount20 = ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // ReadXmlNode(false) reads the whole current element subtree into a node of
                    // Document and advances past it.
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    // Text or other non-element content is reported. The empty expected-name list
                    // reflects that no named element is mapped.
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations20, ref readerCount20);
            }
            // An Extension with no element children gets a null Any.
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses one Config. It serves both Rule elements of a rule engine and AnalyticsModule
        /// elements of an analytics engine, since both callers use it. Name and Type come from
        /// attributes, and an optional single Parameters child becomes an ItemList.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Config Read11_Config(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id15_Config) 
                            && (object)(xsiType.Namespace) == (object)(id6_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Config o;
            o = new Ion.Services.Web.OnVif.Common.Config();
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                // Slot 1 guards Name and slot 2 guards Type. A repeated attribute of either kind
                // is reported as unknown instead of overwriting the first value.
                if (!paramsRead[1] 
                            && ((object)(Reader.LocalName) == (object)(id8_Name) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(id16_Type) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    // ToXmlQualifiedName splits a prefixed value and resolves the prefix against
                    // the namespaces in scope at this element. "tt:X" gives local name X in
                    // whatever namespace tt is bound to there.
                    o.Type = ToXmlQualifiedName(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Attributes other than the two mapped ones are reported and dropped. This
                    // type has no AnyAttr.
                    UnknownNode(((object)(o)), @":Name, :Type");
                }
            }
            Reader.MoveToElement();
            // A self-closing Config leaves Parameters null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations21 = 0;
            int readerCount21 = ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Parameters is taken once through slot 0. A second Parameters element falls
                    // to the report branch below.
                    if (!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id17_Parameters) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // The Config owns this ItemList, and every ItemList is parsed by the same
                        // Read10_ItemList.
                        o.Parameters = Read10_ItemList(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations21, ref readerCount21);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses an ItemList. SimpleItem and ElementItem children may each repeat and fill their
        /// own arrays, while at most one Extension is read. Attributes are kept in AnyAttr, and
        /// other elements are reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemList Read10_ItemList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id18_ItemList) 
                            && (object)(xsiType.Namespace) == (object)(id6_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemList o;
            o = new Ion.Services.Web.OnVif.Common.ItemList();
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_0 = null;
            int ca_0 = 0;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_2 = null;
            int ca_2 = 0;
            System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            // Only slot 2, the Extension flag, is used. The two item lists have no flag because
            // they may repeat.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_3 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                    a_3[ca_3++] = attr;
                }
            }
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
                o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations22 = 0;
            int readerCount22 = ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // SimpleItem and ElementItem elements may be interleaved. Each goes to its own
                    // buffer, so order is kept within each kind but not across the two.
                    if (((object)(Reader.LocalName) == (object)(id19_SimpleItem) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))));
                        a_0[ca_0++] = Read7_ItemListSimpleItem(false, false);
                    }
                    else if (((object)(Reader.LocalName) == (object)(id20_ElementItem) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        a_2 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(EnsureArrayIndex(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))));
                        a_2[ca_2++] = Read8_ItemListElementItem(false, false);
                    }
                    else if (!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(id13_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Extension = Read9_ItemListExtension(false, false);
                        paramsRead[2] = true;
                    }
                    else {
                        // Element names other than the three mapped ones, or mapped names in
                        // another namespace, are reported and skipped.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations22, ref readerCount22);
            }
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_2, ca_2, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses an ItemList Extension. It accepts no attributes and keeps all child elements as
        /// raw XmlElement nodes in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListExtension Read9_ItemListExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id21_ItemListExtension) 
                            && (object)(xsiType.Namespace) == (object)(id6_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            System.Xml.XmlElement[] a_0 = null;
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
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations23 = 0;
            int readerCount23 = ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child element is captured whole with ReadXmlNode, which also moves the
                    // reader past it.
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations23, ref readerCount23);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses one ElementItem. The Name comes from an attribute, and the content is a single
        /// element kept as raw XML in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListElementItem Read8_ItemListElementItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id3_Item) 
                            && (object)(xsiType.Namespace) == (object)(id6_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            // Only slot 1 is used. A second Name attribute is reported as unknown rather than
            // replacing the first.
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[1] 
                            && ((object)(Reader.LocalName) == (object)(id8_Name) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)), @":Name");
                }
            }
            Reader.MoveToElement();
            // A self-closing ElementItem leaves Any null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations24 = 0;
            int readerCount24 = ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Any holds a single element, not an array. If several element children
                    // appear, each later one replaces the one read before it, so Any ends as the
                    // last.
                    o.Any = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations24, ref readerCount24);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses one SimpleItem. All its data is in the Name and Value attributes, and every body
        /// node is reported as unknown.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read7_ItemListSimpleItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id3_Item) 
                            && (object)(xsiType.Namespace) == (object)(id6_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            // Slot 0 guards Name and slot 1 guards Value. Both must be unqualified, and Value
            // keeps the attribute text as a string with no type conversion.
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[0] 
                            && ((object)(Reader.LocalName) == (object)(id8_Name) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    o.Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] 
                            && ((object)(Reader.LocalName) == (object)(id22_Value) 
                            && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    o.Value = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Any other attribute, except namespace declarations, is reported and not
                    // kept.
                    UnknownNode(((object)(o)), @":Name, :Value");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations25 = 0;
            int readerCount25 = ReaderCount;
            // The loop only runs when the element is not self-closing. Each pass consumes one
            // child through UnknownNode until the end tag is reached.
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Both branches make the same call. Elements and text alike are reported and
                    // skipped, since a SimpleItem maps no content.
                    UnknownNode(((object)(o)), @"");
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations25, ref readerCount25);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses an analytics-engine configuration. AnalyticsModule elements may repeat and each
        /// becomes a Config through Read11_Config. At most one Extension is read through
        /// Read58_Item, attributes are kept in AnyAttr, and other elements are reported.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration Read59_AnalyticsEngineConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id10_AnalyticsEngineConfiguration) 
                            && (object)(xsiType.Namespace) == (object)(id6_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration();
            Ion.Services.Web.OnVif.Common.Config[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[3];
            // This type maps no attributes by name, so every attribute except namespace
            // declarations is copied into AnyAttr.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations26 = 0;
            int readerCount26 = ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // AnalyticsModule uses the same Config reader as Rule in Read72, so each
                    // module gets a Name, a Type and an optional Parameters list.
                    if (((object)(Reader.LocalName) == (object)(id23_AnalyticsModule) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.Config[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a_0[ca_0++] = Read11_Config(false, false);
                    }
                    else if (!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id13_Extension) 
                                && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // Slot 1 marks the Extension as read. A second Extension is reported by
                        // the else branch.
                        o.Extension = Read58_Item(false, false);
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations26, ref readerCount26);
            }
            o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Parses an analytics-engine Extension. It accepts no attributes and keeps every child
        /// element as raw XML in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension Read58_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = ReadNull();
            }
            if (checkType) {
                if (((object)(xsiType) == null) 
                            || ((object)(xsiType.Name) == (object)(id24_Item) 
                            && (object)(xsiType.Namespace) == (object)(id6_Item))) {
                }
                else {
                    throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension();
            System.Xml.XmlElement[] a_0 = null;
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
                o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations27 = 0;
            int readerCount27 = ReaderCount;
            while ((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None)) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Child elements of any name are kept in document order. For example, two
                    // children give a length-2 Any array.
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(ReadXmlNode(false)));
                }
                else {
                    UnknownNode(((object)(o)), @"");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations27, ref readerCount27);
            }
            o.Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// No callbacks are needed, since this reader handles no multi-referenced or SOAP-encoded
        /// objects. The override is left empty.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds every name that the Read methods compare against to the reader's NameTable and
        /// stores the instance it returns. This must run before parsing so that the
        /// reference-equality tests match names the reader reports.
        /// </summary>
        protected override void InitIDs() {
            id7_token = Reader.NameTable.Add(@"token");
            id15_Config = Reader.NameTable.Add(@"Config");
            id22_Value = Reader.NameTable.Add(@"Value");
            id23_AnalyticsModule = Reader.NameTable.Add(@"AnalyticsModule");
            id24_Item = Reader.NameTable.Add(@"AnalyticsEngineConfigurationExtension");
            id5_VideoAnalyticsConfiguration = Reader.NameTable.Add(@"VideoAnalyticsConfiguration");
            id1_Item = Reader.NameTable.Add(@"GetCompatibleVideoAnalyticsConfigurationsResponse");
            id11_RuleEngineConfiguration = Reader.NameTable.Add(@"RuleEngineConfiguration");
            id20_ElementItem = Reader.NameTable.Add(@"ElementItem");
            id16_Type = Reader.NameTable.Add(@"Type");
            id13_Extension = Reader.NameTable.Add(@"Extension");
            id14_Item = Reader.NameTable.Add(@"RuleEngineConfigurationExtension");
            id3_Item = Reader.NameTable.Add(@"");
            // Media WSDL namespace, used only for the root and Configurations elements.
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/media/wsdl");
            id4_Configurations = Reader.NameTable.Add(@"Configurations");
            id19_SimpleItem = Reader.NameTable.Add(@"SimpleItem");
            id17_Parameters = Reader.NameTable.Add(@"Parameters");
            id8_Name = Reader.NameTable.Add(@"Name");
            id9_UseCount = Reader.NameTable.Add(@"UseCount");
            id21_ItemListExtension = Reader.NameTable.Add(@"ItemListExtension");
            id10_AnalyticsEngineConfiguration = Reader.NameTable.Add(@"AnalyticsEngineConfiguration");
            id12_Rule = Reader.NameTable.Add(@"Rule");
            id18_ItemList = Reader.NameTable.Add(@"ItemList");
            // ONVIF schema namespace, used for all nested configuration elements and xsi:type
            // checks.
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
        }
    }
}
