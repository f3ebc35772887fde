/*
 * Turns an XmlReader positioned on a GetVideoAnalyticsConfigurationsResponse element into the
 * Ion.Services.Web.OnVif object graph, reading the input forward once. Read75_Item is the public
 * entry point and hands the root element to Read74_Item. Read74_Item collects each Configurations
 * child through Read73_VideoAnalyticsConfiguration, which descends into the analytics-engine and
 * rule-engine readers. Those two readers share Read11_Config and the ItemList readers beneath it.
 * Every name and namespace test compares string references against fields that InitIDs fills from
 * the reader's NameTable, so InitIDs must run on the same Reader before any Read method. Each
 * element reader has the same shape: optional nil and xsi:type checks, then attributes, then a
 * shortcut for empty elements, then a loop over children that fills properties or collects
 * unmatched content.
 */
namespace Ion.Services.Web.OnVif.Media.Serializers.GetVideoAnalyticsConfigurationsResponse {
    using System.Xml.Serialization;
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Builds on the base XmlSerializationReader, which supplies Reader, Document, the array
    /// helpers and unknown-node handling. Its only fields are the atomized name strings, so all
    /// parsing state lives in locals and in the position of the shared Reader.
    /// </summary>
    public class XmlSerializationReaderGetVideoAnalyticsConfigurationsResponse : System.Xml.Serialization.XmlSerializationReader {
        
        /// <summary>
        /// Each idN field holds the instance that InitIDs got back from Reader.NameTable. The
        /// readers compare these fields with (object) reference equality instead of string
        /// equality. That only matches because the reader returns LocalName and NamespaceURI values
        /// atomized in that same table.
        /// </summary>
        private string id7_token;
        
        private string id15_Config;
        
        private string id22_Value;
        
        private string id23_AnalyticsModule;
        
        /// <summary>
        /// Serves as the namespace expected on the unqualified attributes token, Name, Type and
        /// Value. It is also the xsi:type name checked by Read74_Item, Read8_ItemListElementItem
        /// and Read7_ItemListSimpleItem.
        /// </summary>
        private string id3_Item;
        
        private string id5_VideoAnalyticsConfiguration;
        
        private string id24_Item;
        
        private string id11_RuleEngineConfiguration;
        
        private string id20_ElementItem;
        
        private string id16_Type;
        
        private string id13_Extension;
        
        private string id14_Item;
        
        /// <summary>
        /// Local name of the root element that Read75_Item requires.
        /// </summary>
        private string id1_Item;
        
        /// <summary>
        /// Media wsdl namespace. Read75_Item and Read74_Item require it on the root element and on
        /// each Configurations child.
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
        /// Schema namespace. Every nested element below Configurations is matched in it.
        /// </summary>
        private string id6_Item;
        
        /// <summary>
        /// Returns the parsed response boxed as object. It returns null when the reader is not on
        /// an element after skipping non-content, for example at end of input, and it throws when
        /// the first element has any other qualified name.
        /// </summary>
        public object Read75_Item() {
            object o = null;
            // MoveToContent skips the XML declaration, whitespace, comments and processing
            // instructions, so the NodeType test sees the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                // Example: a root written as GetVideoAnalyticsConfigurationsResponse in the media
                // wsdl namespace goes to Read74_Item. The same local name under the schema
                // namespace fails the second comparison and throws at the next branch.
                if (((object)(Reader.LocalName) == (object)(id1_Item) 
                            && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                    o = this.Read74_Item(false, false);
                }
                else {
                    throw this.CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node is only reported through UnknownNode, so o stays null and the
                // caller receives null instead of an exception.
                this.UnknownNode(null, @"http://www.onvif.org/ver10/media/wsdl:GetVideoAnalyticsConfigurationsResponse");
            }
            return ((object)(o));
        }
        /// <summary>
        /// Reads the response element and its Configurations children. It returns with the reader
        /// positioned after the response's end tag, or after the element itself if it is
        /// self-closing.
        /// </summary>
        private Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse Read74_Item(bool isNullable, bool checkType) {
            // The xsi:type and xsi:nil checks run only when the flags are true. Every call in this
            // file passes false for both, so in practice these paths are never taken here.
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id3_Item)) 
                        || !((object)(xsiType.Namespace) == (object)(id2_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse o;
            o = new Ion.Services.Web.OnVif.Media.GetVideoAnalyticsConfigurationsResponse();
            // a_0 is a growable buffer and ca_0 counts the slots actually used; both are trimmed
            // into the Configurations property at the end.
            Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Attributes on the response element, other than namespace declarations, are reported
            // through UnknownNode and not stored anywhere.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            // MoveToElement returns from the last attribute to the element node, so IsEmptyElement
            // and ReadStartElement act on the element and not on an attribute.
            Reader.MoveToElement();
            // A self-closing element has no end tag, so Skip consumes it and ReadEndElement must
            // not be called. With no items, ShrinkArray with isNullable true leaves Configurations
            // null and not an empty array.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Configurations = ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            // These two counters are handed to CheckReaderCount on every pass, so the base class
            // can detect a loop in which the reader stopped advancing.
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // The loop ends at this element's end tag, or at None if input runs out. Each branch
            // must consume its node, or the loop would see the same node again.
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // No paramsRead guard applies here, so every Configurations element is
                    // appended in document order. Example: three of them grow the buffer through
                    // EnsureArrayIndex, ca_0 ends at 3, and ShrinkArray trims the buffer to a
                    // length-3 array.
                    if (((object)(Reader.LocalName) == (object)(id4_Configurations) 
                                && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration))));
                        a_0[ca_0++] = this.Read73_VideoAnalyticsConfiguration(false, false);
                    }
                    else {
                        // Elements with any other name or namespace are reported and skipped
                        // through UnknownNode; they are not kept.
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/media/wsdl:Configurations");
                }
                // Skips whitespace and comments between children, so the next test sees either an
                // element or the closing tag.
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Zero Configurations children yields null here, the same result as the empty-element
            // path.
            o.@Configurations = ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration), true)));
            // Consumes the closing tag, so the caller's next MoveToContent starts at this
            // element's next sibling.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one configuration. The token attribute and the Name, UseCount,
        /// AnalyticsEngineConfiguration and RuleEngineConfiguration children map to properties.
        /// Unmatched attributes go to AnyAttr and unmatched child elements go to Any. Children may
        /// appear in any order; no sequence is enforced.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration Read73_VideoAnalyticsConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id5_VideoAnalyticsConfiguration)) 
                        || !((object)(xsiType.Namespace) == (object)(id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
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
            // Slots used: 0 Name, 1 UseCount, 2 token, 3 AnalyticsEngineConfiguration, 4
            // RuleEngineConfiguration. A set slot makes later matches of that name fall through to
            // the next branch.
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                // The token attribute is matched by local name in the id3_Item namespace. Any
                // other attribute that is not a namespace declaration is kept as an XmlAttribute
                // in AnyAttr, so it is preserved and not dropped.
                if ((!paramsRead[2] 
                            && ((object)(Reader.LocalName) == (object)(id7_token) 
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item))))) {
                    o.@token = Reader.Value;
                    paramsRead[2] = true;
                }
                else {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        // Document.ReadNode materializes the current attribute as an XmlAttribute
                        // created by the base class's Document, so it can be stored after the
                        // reader moves on.
                        System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                        // Each captured attribute passes through the base class's wsdl arrayType
                        // handling before it is stored.
                        ParseWsdlArrayType(attr);
                        a_3 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_3, ca_3, typeof(System.Xml.XmlAttribute))));
                        a_3[ca_3++] = attr;
                    }
                }
            }
            // Any and AnyAttr are reassigned on both exit paths, so the values that survive are
            // the ones set at return.
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing configuration has no children, so Name, UseCount and both engine
            // configurations keep their defaults and Any stays null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // The name tests run in a fixed order. An element that matches none of them,
                    // or matches a name whose paramsRead slot is already set, reaches the
                    // catch-all at the bottom.
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id8_Name) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item))))) {
                        // ReadElementString returns the element's text and moves past its end tag.
                        o.@Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else {
                        if ((!paramsRead[1] 
                                    && ((object)(Reader.LocalName) == (object)(id9_UseCount) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id6_Item))))) {
                            // XmlConvert.ToInt32 throws FormatException for text such as "two" and
                            // OverflowException for "3000000000"; neither is caught here.
                            o.@UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else {
                            if ((!paramsRead[3] 
                                        && ((object)(Reader.LocalName) == (object)(id10_AnalyticsEngineConfiguration) 
                                        && ((object)(Reader.NamespaceURI) == (object)(id6_Item))))) {
                                // The nested reader starts on the child's start tag and returns
                                // after that child's end tag, so this loop can continue with the
                                // next sibling.
                                o.@AnalyticsEngineConfiguration = this.Read59_AnalyticsEngineConfiguration(false, false);
                                paramsRead[3] = true;
                            }
                            else {
                                if ((!paramsRead[4] 
                                            && ((object)(Reader.LocalName) == (object)(id11_RuleEngineConfiguration) 
                                            && ((object)(Reader.NamespaceURI) == (object)(id6_Item))))) {
                                    o.@RuleEngineConfiguration = this.Read72_RuleEngineConfiguration(false, false);
                                    paramsRead[4] = true;
                                }
                                else {
                                    // Captures the whole subtree as an XmlElement. Example: Name a
                                    // followed by a second Name b sets Name to "a", and the second
                                    // Name element ends up in Any because paramsRead[0] was
                                    // already set.
                                    a_2 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlElement))));
                                    a_2[ca_2++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                                }
                            }
                        }
                    }
                }
                else {
                    // Only non-element nodes such as text reach this branch. The message lists the
                    // expected element names for reporting.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:AnalyticsEngineConfiguration, http://www.onvif.org/ver10/schema:RuleEngineConfiguration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_3, ca_3, typeof(System.Xml.XmlAttribute), true)));
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a rule engine configuration. Its repeated Rule children become Config entries, at
        /// most one Extension is read, and every non-xmlns attribute is captured into AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RuleEngineConfiguration Read72_RuleEngineConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id11_RuleEngineConfiguration)) 
                        || !((object)(xsiType.Namespace) == (object)(id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RuleEngineConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.RuleEngineConfiguration();
            // a_0 collects Rule entries and a_2 collects extra attributes; each has its own count.
            Ion.Services.Web.OnVif.Common.Config[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[3];
            // No attribute maps to a property here, so every attribute that is not a namespace
            // declaration is kept in AnyAttr.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            // Reassigned on both exit paths; what survives is the value set at return.
            o.@Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element leaves Rule and AnyAttr null when nothing was collected, and
            // leaves Extension unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Rule is unbounded. Each Rule is parsed by the same Read11_Config that
                    // Read59_AnalyticsEngineConfiguration uses for AnalyticsModule.
                    if (((object)(Reader.LocalName) == (object)(id12_Rule) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.Config[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a_0[ca_0++] = this.Read11_Config(false, false);
                    }
                    else {
                        // Only the first Extension is read. A second one fails the paramsRead test
                        // and is skipped by UnknownNode, because this type has no Any collection
                        // to catch it.
                        if ((!paramsRead[1] 
                                    && ((object)(Reader.LocalName) == (object)(id13_Extension) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id6_Item))))) {
                            o.@Extension = this.Read71_Item(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Rule, http://www.onvif.org/ver10/schema:Extension");
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Rule, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // Zero Rule children yields null here.
            o.@Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a rule engine extension. Any attribute is reported through UnknownNode, every
        /// child element is captured whole into Any, and text nodes are skipped.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension Read71_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id14_Item)) 
                        || !((object)(xsiType.Namespace) == (object)(id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            // Only the child elements are collected; the flag array takes no part in the loop
            // below.
            bool[] paramsRead = new bool[1];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Every child element is taken regardless of name or namespace. Example: two
                    // children of any names produce an Any array of length 2 in document order.
                    a_1 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                    a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text and other non-element content is reported and skipped, not stored.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // No child elements yields null here.
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads one Config, used for both Rule and AnalyticsModule. It takes the Name and Type
        /// attributes and at most one Parameters child; any other attribute or child is reported
        /// and skipped, not kept.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Config Read11_Config(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id15_Config)) 
                        || !((object)(xsiType.Namespace) == (object)(id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.Config o;
            o = new Ion.Services.Web.OnVif.Common.Config();
            // Slots used: 0 Parameters, 1 Name attribute, 2 Type attribute.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if ((!paramsRead[1] 
                            && ((object)(Reader.LocalName) == (object)(id8_Name) 
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item))))) {
                    // The attribute's value is taken as written; no trimming or validation is done
                    // here.
                    o.@Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else {
                    if ((!paramsRead[2] 
                                && ((object)(Reader.LocalName) == (object)(id16_Type) 
                                && ((object)(Reader.NamespaceURI) == (object)(id3_Item))))) {
                        // ToXmlQualifiedName resolves the prefix through the namespaces in scope
                        // at this element. Example: with prefix p bound to some URI, the value
                        // p:Motion becomes the local name Motion in that URI.
                        o.@Type = this.ToXmlQualifiedName(Reader.Value);
                        paramsRead[2] = true;
                    }
                    else {
                        // Unlike the types that have AnyAttr, extra attributes here are reported
                        // and discarded.
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)), ":Name, :Type");
                        }
                    }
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
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Only the first Parameters in the schema namespace is read; a repeat goes to
                    // UnknownNode.
                    if ((!paramsRead[0] 
                                && ((object)(Reader.LocalName) == (object)(id17_Parameters) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item))))) {
                        o.@Parameters = this.Read10_ItemList(false, false);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else {
                    // Text between children is skipped through UnknownNode.
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:Parameters");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            // No Any collection is filled, so unmatched children leave no trace in the result.
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ItemList. SimpleItem and ElementItem children may repeat and interleave, at
        /// most one Extension is read, and all non-xmlns attributes go to AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemList Read10_ItemList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id18_ItemList)) 
                        || !((object)(xsiType.Namespace) == (object)(id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemList o;
            o = new Ion.Services.Web.OnVif.Common.ItemList();
            // Each child kind has its own buffer and count, so the relative order between the two
            // kinds is not recorded. Example: SimpleItem, ElementItem, SimpleItem gives SimpleItem
            // length 2 and ElementItem length 1.
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_0 = null;
            int ca_0 = 0;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_1 = null;
            int ca_1 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[4];
            // Every attribute other than a namespace declaration is captured whole into AnyAttr.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            // Reassigned on both exit paths; the values that survive are the ones set at return.
            o.@SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.@ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing ItemList leaves all three arrays null when nothing was collected.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
                o.@ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // SimpleItem has no paramsRead guard, so every occurrence is appended.
                    if (((object)(Reader.LocalName) == (object)(id19_SimpleItem) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))));
                        a_0[ca_0++] = this.Read7_ItemListSimpleItem(false, false);
                    }
                    else {
                        // ElementItem is also unbounded and is appended in its own order.
                        if (((object)(Reader.LocalName) == (object)(id20_ElementItem) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                            a_1 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(EnsureArrayIndex(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))));
                            a_1[ca_1++] = this.Read8_ItemListElementItem(false, false);
                        }
                        else {
                            // Only the first Extension is read; a repeat goes to UnknownNode.
                            if ((!paramsRead[2] 
                                        && ((object)(Reader.LocalName) == (object)(id13_Extension) 
                                        && ((object)(Reader.NamespaceURI) == (object)(id6_Item))))) {
                                o.@Extension = this.Read9_ItemListExtension(false, false);
                                paramsRead[2] = true;
                            }
                            else {
                                // Any other element is reported and skipped, not kept.
                                UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                            }
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // A kind with zero occurrences ends up null here, not as an empty array.
            o.@SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.@ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray(a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ItemList extension. Attributes are reported and skipped, and each child element
        /// is captured whole into Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListExtension Read9_ItemListExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id21_ItemListExtension)) 
                        || !((object)(xsiType.Namespace) == (object)(id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Only namespace declarations are let through silently; every other attribute goes to
            // UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing extension has no children, so Any is set to null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Children are collected regardless of name or namespace, in document order.
                    a_0 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_0, ca_0, typeof(System.Xml.XmlElement))));
                    a_0[ca_0++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Non-element content is reported and skipped.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_0, ca_0, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an ElementItem: the Name attribute plus a single XmlElement payload in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListElementItem Read8_ItemListElementItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id3_Item)) 
                        || !((object)(xsiType.Namespace) == (object)(id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // Slot 1 guards Name; any other attribute that is not a namespace declaration is
                // reported and skipped.
                if ((!paramsRead[1] 
                            && ((object)(Reader.LocalName) == (object)(id8_Name) 
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item))))) {
                    o.@Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode(((object)(o)), ":Name");
                    }
                }
            }
            Reader.MoveToElement();
            // A self-closing ElementItem keeps Any null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Any holds one element, so each child overwrites the last. Example: two child
                    // elements leave only the second in Any.
                    o.@Any = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Text content is reported and skipped, so only element payloads survive.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads a SimpleItem. Everything it needs is in the Name and Value attributes, so the
        /// element's content is read through only to keep the reader in step.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read7_ItemListSimpleItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id3_Item)) 
                        || !((object)(xsiType.Namespace) == (object)(id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // Slot 0 guards Name and slot 1 guards Value. Both must be in the id3_Item
                // namespace; any other attribute that is not a namespace declaration is reported
                // and skipped.
                if ((!paramsRead[0] 
                            && ((object)(Reader.LocalName) == (object)(id8_Name) 
                            && ((object)(Reader.NamespaceURI) == (object)(id3_Item))))) {
                    o.@Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else {
                    if ((!paramsRead[1] 
                                && ((object)(Reader.LocalName) == (object)(id22_Value) 
                                && ((object)(Reader.NamespaceURI) == (object)(id3_Item))))) {
                        o.@Value = Reader.Value;
                        paramsRead[1] = true;
                    }
                    else {
                        if (!IsXmlnsAttribute(Reader.Name)) {
                            UnknownNode(((object)(o)), ":Name, :Value");
                        }
                    }
                }
            }
            Reader.MoveToElement();
            // The usual form is self-closing, which returns at once with only the attributes set.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                // Both branches call UnknownNode, so any child element or text is skipped. This
                // keeps the reader moving toward the end tag without storing anything.
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    UnknownNode(((object)(o)), "");
                }
                else {
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an analytics engine configuration. Its structure mirrors
        /// Read72_RuleEngineConfiguration, with AnalyticsModule in place of Rule and a separate
        /// extension reader.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration Read59_AnalyticsEngineConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id10_AnalyticsEngineConfiguration)) 
                        || !((object)(xsiType.Namespace) == (object)(id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration();
            // a_0 collects AnalyticsModule entries and a_2 collects extra attributes.
            Ion.Services.Web.OnVif.Common.Config[] a_0 = null;
            int ca_0 = 0;
            System.Xml.XmlAttribute[] a_2 = null;
            int ca_2 = 0;
            bool[] paramsRead = new bool[3];
            // Every attribute other than a namespace declaration is captured whole into AnyAttr.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    System.Xml.XmlAttribute attr = ((System.Xml.XmlAttribute)(Document.ReadNode(Reader)));
                    ParseWsdlArrayType(attr);
                    a_2 = ((System.Xml.XmlAttribute[])(EnsureArrayIndex(a_2, ca_2, typeof(System.Xml.XmlAttribute))));
                    a_2[ca_2++] = attr;
                }
            }
            // Reassigned on both exit paths; the values that survive are the ones set at return.
            o.@AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element leaves AnalyticsModule and AnyAttr null when nothing was
            // collected.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // AnalyticsModule is unbounded; each entry is parsed by Read11_Config.
                    if (((object)(Reader.LocalName) == (object)(id23_AnalyticsModule) 
                                && ((object)(Reader.NamespaceURI) == (object)(id6_Item)))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.Config[])(EnsureArrayIndex(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a_0[ca_0++] = this.Read11_Config(false, false);
                    }
                    else {
                        // Only the first Extension is read through Read58_Item; a repeat goes to
                        // UnknownNode.
                        if ((!paramsRead[1] 
                                    && ((object)(Reader.LocalName) == (object)(id13_Extension) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id6_Item))))) {
                            o.@Extension = this.Read58_Item(false, false);
                            paramsRead[1] = true;
                        }
                        else {
                            UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                        }
                    }
                }
                else {
                    UnknownNode(((object)(o)), @"http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            // Zero AnalyticsModule children yields null here.
            o.@AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray(a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.@AnyAttr = ((System.Xml.XmlAttribute[])(ShrinkArray(a_2, ca_2, typeof(System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Reads an analytics engine extension. It behaves like Read71_Item: attributes are
        /// reported and skipped, and every child element is captured into Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension Read58_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
            bool isNull = false;
            if (isNullable) {
                isNull = this.ReadNull();
            }
            if (((checkType 
                        && (xsiType != null)) 
                        && (!((object)(xsiType.Name) == (object)(id24_Item)) 
                        || !((object)(xsiType.Namespace) == (object)(id6_Item))))) {
                throw this.CreateUnknownTypeException(xsiType);
            }
            if (isNull) {
                return null;
            }
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension();
            System.Xml.XmlElement[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[1];
            // Namespace declarations are let through silently; any other attribute goes to
            // UnknownNode.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode(((object)(o)));
                }
            }
            Reader.MoveToElement();
            // A self-closing extension has no children, so Any is set to null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                        && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Each child element is kept whole regardless of name or namespace.
                    a_1 = ((System.Xml.XmlElement[])(EnsureArrayIndex(a_1, ca_1, typeof(System.Xml.XmlElement))));
                    a_1[ca_1++] = ((System.Xml.XmlElement)(this.ReadXmlNode(false)));
                }
                else {
                    // Non-element content is reported and skipped.
                    UnknownNode(((object)(o)), "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            o.@Any = ((System.Xml.XmlElement[])(ShrinkArray(a_1, ca_1, typeof(System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }
        
        /// <summary>
        /// Registers no read callbacks; every type in this graph is read directly by the methods
        /// above.
        /// </summary>
        protected override void InitCallbacks() {
        }
        
        /// <summary>
        /// Adds each name to Reader.NameTable and keeps the instance it returns. NameTable.Add
        /// returns the already stored instance for a string it has seen, which is what makes the
        /// reference comparisons in the Read methods valid. This must have run against the current
        /// Reader before Read75_Item is called.
        /// </summary>
        protected override void InitIDs() {
            id7_token = Reader.NameTable.Add("token");
            id15_Config = Reader.NameTable.Add("Config");
            id22_Value = Reader.NameTable.Add("Value");
            id23_AnalyticsModule = Reader.NameTable.Add("AnalyticsModule");
            id3_Item = Reader.NameTable.Add("");
            id5_VideoAnalyticsConfiguration = Reader.NameTable.Add("VideoAnalyticsConfiguration");
            id24_Item = Reader.NameTable.Add("AnalyticsEngineConfigurationExtension");
            id11_RuleEngineConfiguration = Reader.NameTable.Add("RuleEngineConfiguration");
            id20_ElementItem = Reader.NameTable.Add("ElementItem");
            id16_Type = Reader.NameTable.Add("Type");
            id13_Extension = Reader.NameTable.Add("Extension");
            id14_Item = Reader.NameTable.Add("RuleEngineConfigurationExtension");
            id1_Item = Reader.NameTable.Add("GetVideoAnalyticsConfigurationsResponse");
            id2_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/media/wsdl");
            id4_Configurations = Reader.NameTable.Add("Configurations");
            id19_SimpleItem = Reader.NameTable.Add("SimpleItem");
            id17_Parameters = Reader.NameTable.Add("Parameters");
            id8_Name = Reader.NameTable.Add("Name");
            id9_UseCount = Reader.NameTable.Add("UseCount");
            id21_ItemListExtension = Reader.NameTable.Add("ItemListExtension");
            id10_AnalyticsEngineConfiguration = Reader.NameTable.Add("AnalyticsEngineConfiguration");
            id12_Rule = Reader.NameTable.Add("Rule");
            id18_ItemList = Reader.NameTable.Add("ItemList");
            id6_Item = Reader.NameTable.Add("http://www.onvif.org/ver10/schema");
        }
    }
}
