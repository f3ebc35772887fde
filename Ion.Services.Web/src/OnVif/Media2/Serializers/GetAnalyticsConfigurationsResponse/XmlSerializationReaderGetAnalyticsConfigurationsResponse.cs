/*
 * Reads a media GetAnalyticsConfigurationsResponse XML document into an object graph. Read84_Item
 * is the entry point: it checks the root element and passes it to Read83_Item, which reads each
 * Configurations child with Read82_VideoAnalyticsConfiguration. That method descends into the
 * analytics-engine and rule-engine blocks, their Config entries, the ItemList parameters with
 * simple and element items, and the extension blocks. Every reader method has the same shape: an
 * optional xsi:type check, an attribute pass, a shortcut for empty elements, a loop over child
 * nodes, and arrays grown with EnsureArrayIndex and trimmed with ShrinkArray. Names are compared
 * by reference against strings that InitIDs stores from the reader's NameTable, so InitIDs must
 * run on the same reader before any Read method.
 */
#pragma warning disable 1591

namespace Ion.Services.Web.OnVif.Media2.Serializers.GetAnalyticsConfigurationsResponse {
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Builds on XmlSerializationReader, which supplies Reader, Document and helpers such as
    /// UnknownNode, ReadXmlNode, EnsureArrayIndex, ShrinkArray and CheckReaderCount. The id fields
    /// below are the only state this class adds.
    /// </summary>
    public class XmlSerializationReaderGetAnalyticsConfigurationsResponse : global::System.Xml.Serialization.XmlSerializationReader {
        /// <summary>
        /// Each id field holds the NameTable instance of one element name, type name or namespace,
        /// filled in by InitIDs. Until InitIDs runs they are null, and every reference comparison
        /// against them fails.
        /// </summary>
        private string id3_Item;

        private string id12_Rule;

        private string id2_Item;

        private string id7_token;

        private string id11_RuleEngineConfiguration;

        private string id19_SimpleItem;

        private string id8_Name;

        private string id16_Type;

        private string id17_Parameters;

        private string id5_VideoAnalyticsConfiguration;

        private string id23_AnalyticsModule;

        private string id4_Configurations;

        private string id13_Extension;

        private string id6_Item;

        private string id10_AnalyticsEngineConfiguration;

        private string id24_Item;

        private string id22_Value;

        private string id14_Item;

        private string id9_UseCount;

        private string id18_ItemList;

        private string id20_ElementItem;

        private string id15_Config;

        private string id21_ItemListExtension;

        private string id1_Item;

        /// <summary>
        /// Public entry point. It returns the parsed response as object, or null when the reader is
        /// not positioned on an element.
        /// </summary>
        public object Read84_Item() {
            object o = null;
            // MoveToContent skips the XML declaration, whitespace, comments and processing
            // instructions, so the check below sees the first real node.
            Reader.MoveToContent();
            if ((Reader.NodeType == global::System.Xml.XmlNodeType.Element)) {
                // These reference comparisons work because the reader returns atomized names from
                // the same NameTable that InitIDs filled. Both the local name and the media
                // namespace must match.
                if (((object)(Reader.LocalName) == (object)(id1_Item) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                    o = Read83_Item(false, true);
                }
                else {
                    // A root element with any other name or namespace throws instead of returning
                    // a partly read object.
                    throw CreateUnknownNodeException();
                }
            }
            else {
                // A non-element node, for example when the input has already ended, is reported
                // through UnknownNode, and the method returns null.
                UnknownNode(null, "http://www.onvif.org/ver20/media/wsdl:GetAnalyticsConfigurationsResponse");
            }
            return (object)o;
        }

        /// <summary>
        /// Reads the response element itself. Its only member is the Configurations array, which is
        /// filled from repeated child elements.
        /// </summary>
        private Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse Read83_Item(bool isNullable, bool checkType) {
            // Every caller in this class passes isNullable false and checkType true, so the
            // xsi:type attribute is always read and ReadNull is never called.
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    // An xsi:type that names any other type throws. When xsi:type is absent, the
                    // element is read as this type.
                    if (((object)(xsiType.Name) != (object)(id3_Item) || (object)(xsiType.Namespace) != (object)(id2_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse o;
            o = new Ion.Services.Web.OnVif.Media2.GetAnalyticsConfigurationsResponse();
            // a_0 is a growable buffer and ca_0 counts how many slots are used. The two are turned
            // into the final array by ShrinkArray.
            Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // The response type has no attribute members. Namespace declarations pass silently,
            // and every other attribute is reported through UnknownNode and dropped.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            // A self-closing response element is consumed with Skip. Configurations then ends up
            // null, because ShrinkArray with isNullable true returns null when nothing was
            // collected.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration), true)));
                return o;
            }
            // ReadStartElement consumes the start tag, so the loop below starts on the first child
            // node.
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations0 = 0;
            int readerCount0 = ReaderCount;
            // The loop runs until the closing tag, or until the reader reports no node at the end
            // of input.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Configurations may repeat. There is no paramsRead guard, so every occurrence
                    // is appended in document order.
                    if (((object)(Reader.LocalName) == (object)(id4_Configurations) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        // EnsureArrayIndex returns an array with room at index ca_0. It allocates
                        // 32 slots on first use and doubles the size when full, so a 33rd
                        // configuration moves the buffer from 32 to 64 slots.
                        a_0 = ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(EnsureArrayIndex((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration))));
                        a_0[ca_0++] = Read82_VideoAnalyticsConfiguration(false, true);
                    }
                    else {
                        // Any other child element is reported with the expected name and skipped.
                        // Reading then continues with the next sibling.
                        UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Configurations");
                    }
                }
                else {
                    // Text and other non-element content inside the response is reported in the
                    // same way.
                    UnknownNode((object)o, "http://www.onvif.org/ver20/media/wsdl:Configurations");
                }
                Reader.MoveToContent();
                // CheckReaderCount tracks whether the reader's position keeps advancing, so that a
                // loop which stops consuming input is detected instead of spinning forever.
                CheckReaderCount(ref whileIterations0, ref readerCount0);
            }
            // Trims the buffer to the used length. For example, 3 configurations in a 32-slot
            // buffer give a 3-element array, and 0 configurations give null.
            o.Configurations = ((Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration), true)));
            // ReadEndElement consumes the closing tag, which leaves the reader on whatever follows
            // the response.
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one VideoAnalyticsConfiguration. It takes the token attribute, the Name and
        /// UseCount elements and the engine and rule blocks, and keeps unmatched elements in Any
        /// and unmatched attributes in AnyAttr.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration Read82_VideoAnalyticsConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    if (((object)(xsiType.Name) != (object)(id5_VideoAnalyticsConfiguration) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.VideoAnalyticsConfiguration();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            global::System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            // paramsRead slots used here: 0 is Name, 1 is UseCount, 2 is the token attribute, 3 is
            // AnalyticsEngineConfiguration and 4 is RuleEngineConfiguration. A set slot stops a
            // second occurrence from overwriting the first.
            bool[] paramsRead = new bool[7];
            while (Reader.MoveToNextAttribute()) {
                // The token attribute is matched by local name and by the id3_Item namespace, and
                // is copied as a raw string.
                if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(id7_token) && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    o.token = Reader.Value;
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Every other non-xmlns attribute is read into an XmlAttribute owned by
                    // Document and appended to a_3, so it can be kept in AnyAttr instead of being
                    // lost.
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    // Passes the attribute to the base class helper that handles WSDL arrayType
                    // annotations before it is stored.
                    ParseWsdlArrayType(attr);
                    a_3 = (global::System.Xml.XmlAttribute[])EnsureArrayIndex((global::System.Array)a_3, ca_3, typeof(global::System.Xml.XmlAttribute)); a_3[ca_3++] = attr;
                }
            }
            // Any and AnyAttr are assigned here and again on both exit paths below, so an empty
            // element still carries the attributes collected above.
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_3, ca_3, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // A self-closing element has no children. Name, UseCount and both engine blocks keep
            // their default values.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_3, ca_3, typeof(global::System.Xml.XmlAttribute), true)));
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations1 = 0;
            int readerCount1 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Name is taken only once. A second Name element fails this test, falls to the
                    // last branch and is kept in Any as a raw XmlElement.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id8_Name) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Name = Reader.ReadElementString();
                        paramsRead[0] = true;
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id9_UseCount) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // UseCount goes through XmlConvert.ToInt32, which throws on text that is
                        // not an integer, such as "abc", and on values outside the Int32 range,
                        // such as "3000000000".
                        o.UseCount = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                        paramsRead[1] = true;
                    }
                    else if (!paramsRead[3] && ((object)(Reader.LocalName) == (object)(id10_AnalyticsEngineConfiguration) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        // The engine block is read recursively. On return the reader is past its
                        // end tag, ready for the next sibling.
                        o.AnalyticsEngineConfiguration = Read57_AnalyticsEngineConfiguration(false, true);
                        paramsRead[3] = true;
                    }
                    else if (!paramsRead[4] && ((object)(Reader.LocalName) == (object)(id11_RuleEngineConfiguration) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.RuleEngineConfiguration = Read81_RuleEngineConfiguration(false, true);
                        paramsRead[4] = true;
                    }
                    else {
                        // An element that matches none of the named members, or a repeat of one
                        // already read, is kept whole as an XmlElement in Any rather than
                        // reported.
                        a_0 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                        a_0[ca_0++] = ((global::System.Xml.XmlElement)ReadXmlNode(false));
                    }
                }
                else {
                    // Only non-element content, such as stray text, is reported as unknown here,
                    // because unmatched elements are absorbed into Any.
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Name, http://www.onvif.org/ver10/schema:UseCount, http://www.onvif.org/ver10/schema:AnalyticsEngineConfiguration, http://www.onvif.org/ver10/schema:RuleEngineConfiguration");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations1, ref readerCount1);
            }
            // The final trims happen after the loop, so Any holds the children in document order.
            // For example, two unknown elements give a 2-element array, and none give null.
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_3, ca_3, typeof(global::System.Xml.XmlAttribute), true)));
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RuleEngineConfiguration. It has a repeatable Rule list, an optional Extension,
        /// and open attributes.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RuleEngineConfiguration Read81_RuleEngineConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    if (((object)(xsiType.Name) != (object)(id11_RuleEngineConfiguration) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.RuleEngineConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.RuleEngineConfiguration();
            Ion.Services.Web.OnVif.Common.Config[] a_0 = null;
            int ca_0 = 0;
            global::System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[3];
            // There are no named attributes, so every non-xmlns attribute goes to AnyAttr.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (global::System.Xml.XmlAttribute[])EnsureArrayIndex((global::System.Array)a_1, ca_1, typeof(global::System.Xml.XmlAttribute)); a_1[ca_1++] = attr;
                }
            }
            o.Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_1, ca_1, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            // For a self-closing element, Rule and AnyAttr are set from what was collected, so
            // Rule is null and Extension stays unset.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_1, ca_1, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations2 = 0;
            int readerCount2 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each Rule element is parsed as a Config by Read9_Config, the same reader
                    // that AnalyticsEngineConfiguration uses for its modules.
                    if (((object)(Reader.LocalName) == (object)(id12_Rule) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.Config[])(EnsureArrayIndex((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a_0[ca_0++] = Read9_Config(false, true);
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id13_Extension) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Extension = Read80_Item(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        // Unlike VideoAnalyticsConfiguration, this type has no Any array, so
                        // unknown child elements are reported through UnknownNode and skipped.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Rule, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Rule, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations2, ref readerCount2);
            }
            // The Rule array is trimmed to the number of Rule elements seen. Zero Rule elements
            // give null.
            o.Rule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_1, ca_1, typeof(global::System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a RuleEngineConfigurationExtension. Its attributes are reported and dropped, and
        /// each child element is kept in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension Read80_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    if (((object)(xsiType.Name) != (object)(id14_Item) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.RuleEngineConfigurationExtension();
            global::System.Xml.XmlElement[] a_0 = null;
            int ca_0 = 0;
            bool[] paramsRead = new bool[1];
            // Only namespace declarations are accepted silently, because this type stores no
            // attributes.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o);
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations3 = 0;
            int readerCount3 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Every child element is stored as a raw XmlElement, whatever its name or
                    // namespace.
                    a_0 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)ReadXmlNode(false));
                }
                else {
                    // Non-element content is reported with an empty list of expected names.
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations3, ref readerCount3);
            }
            // Any lists the child elements in document order, or is null when there were none.
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads one Config entry. It is used for both Rule and AnalyticsModule. The Name and Type
        /// attributes and an optional Parameters element make up the whole entry.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.Config Read9_Config(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    if (((object)(xsiType.Name) != (object)(id15_Config) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.Config o;
            o = new Ion.Services.Web.OnVif.Common.Config();
            // paramsRead slots used here: 0 is the Parameters element, 1 is the Name attribute and
            // 2 is the Type attribute.
            bool[] paramsRead = new bool[3];
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id8_Name) && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(id16_Type) && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    // ToXmlQualifiedName resolves the prefix of the value against the namespaces
                    // in scope on the reader. For example, "p:Motion" with p declared gives the
                    // name Motion in p's namespace.
                    o.Type = ToXmlQualifiedName(Reader.Value);
                    paramsRead[2] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Attributes other than Name, Type and namespace declarations are reported and
                    // dropped.
                    UnknownNode((object)o, ":Name, :Type");
                }
            }
            Reader.MoveToElement();
            // A self-closing Config keeps its attributes, and Parameters stays null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations4 = 0;
            int readerCount4 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Only the first Parameters element is read. Any later one, or any other
                    // element, is reported and skipped.
                    if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id17_Parameters) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Parameters = Read8_ItemList(false, true);
                        paramsRead[0] = true;
                    }
                    else {
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Parameters");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:Parameters");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations4, ref readerCount4);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an ItemList. It holds repeatable SimpleItem and ElementItem lists, an optional
        /// Extension, and open attributes.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemList Read8_ItemList(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    if (((object)(xsiType.Name) != (object)(id18_ItemList) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemList o;
            o = new Ion.Services.Web.OnVif.Common.ItemList();
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem[] a_0 = null;
            int ca_0 = 0;
            Ion.Services.Web.OnVif.Common.ItemListElementItem[] a_1 = null;
            int ca_1 = 0;
            global::System.Xml.XmlAttribute[] a_3 = null;
            int ca_3 = 0;
            // Of the paramsRead slots, only slot 2, the Extension guard, is consulted in this
            // method.
            bool[] paramsRead = new bool[4];
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_3 = (global::System.Xml.XmlAttribute[])EnsureArrayIndex((global::System.Array)a_3, ca_3, typeof(global::System.Xml.XmlAttribute)); a_3[ca_3++] = attr;
                }
            }
            // The three arrays are assigned from the attribute pass before the empty-element
            // check. For a self-closing ItemList, both item lists are therefore null.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray((global::System.Array)a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_3, ca_3, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
                o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray((global::System.Array)a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_3, ca_3, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations5 = 0;
            int readerCount5 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // SimpleItem and ElementItem may interleave. Each kind goes to its own buffer
                    // in document order, so the sequence simple, element, simple gives 2
                    // SimpleItems and 1 ElementItem.
                    if (((object)(Reader.LocalName) == (object)(id19_SimpleItem) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(EnsureArrayIndex((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem))));
                        a_0[ca_0++] = Read5_ItemListSimpleItem(false, true);
                    }
                    else if (((object)(Reader.LocalName) == (object)(id20_ElementItem) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        a_1 = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(EnsureArrayIndex((global::System.Array)a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem))));
                        a_1[ca_1++] = Read6_ItemListElementItem(false, true);
                    }
                    else if (!paramsRead[2] && ((object)(Reader.LocalName) == (object)(id13_Extension) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Extension = Read7_ItemListExtension(false, true);
                        paramsRead[2] = true;
                    }
                    else {
                        // Unknown child elements are reported and skipped, because ItemList has no
                        // Any array.
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:SimpleItem, http://www.onvif.org/ver10/schema:ElementItem, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations5, ref readerCount5);
            }
            // Each list is trimmed to its own count. A kind that never appeared becomes null, not
            // an empty array.
            o.SimpleItem = ((Ion.Services.Web.OnVif.Common.ItemListSimpleItem[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.ItemListSimpleItem), true)));
            o.ElementItem = ((Ion.Services.Web.OnVif.Common.ItemListElementItem[])(ShrinkArray((global::System.Array)a_1, ca_1, typeof(Ion.Services.Web.OnVif.Common.ItemListElementItem), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_3, ca_3, typeof(global::System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an ItemListExtension. It works like the other extension readers: attributes are
        /// reported, and each child element is kept in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListExtension Read7_ItemListExtension(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    if (((object)(xsiType.Name) != (object)(id21_ItemListExtension) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListExtension o;
            o = new Ion.Services.Web.OnVif.Common.ItemListExtension();
            global::System.Xml.XmlElement[] a_0 = null;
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
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations6 = 0;
            int readerCount6 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Child elements are stored raw, whatever their name or namespace.
                    a_0 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)ReadXmlNode(false));
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations6, ref readerCount6);
            }
            // Any lists the children in document order, or is null when the extension was empty.
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an ElementItem. It has a Name attribute and a single Any element as its content.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListElementItem Read6_ItemListElementItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    // The xsi:type, when present, is checked against the id3_Item name and the
                    // schema namespace.
                    if (((object)(xsiType.Name) != (object)(id3_Item) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListElementItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListElementItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                // Name is copied as a raw string. Other attributes are reported, and only the
                // attribute pass fills Name.
                if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id8_Name) && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    o.Name = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    UnknownNode((object)o, ":Name");
                }
            }
            Reader.MoveToElement();
            // A self-closing ElementItem has Name set and Any left null.
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations7 = 0;
            int readerCount7 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Each child element replaces o.Any. With two child elements, only the second
                    // one remains.
                    o.Any = ((global::System.Xml.XmlElement)ReadXmlNode(false));
                }
                else {
                    // Text or other non-element content around the embedded element is reported
                    // and skipped.
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations7, ref readerCount7);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads a SimpleItem. It consists only of the Name and Value attributes and expects no
        /// content.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.ItemListSimpleItem Read5_ItemListSimpleItem(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    if (((object)(xsiType.Name) != (object)(id3_Item) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.ItemListSimpleItem o;
            o = new Ion.Services.Web.OnVif.Common.ItemListSimpleItem();
            bool[] paramsRead = new bool[2];
            while (Reader.MoveToNextAttribute()) {
                if (!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id8_Name) && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    o.Name = Reader.Value;
                    paramsRead[0] = true;
                }
                else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id22_Value) && (object)(Reader.NamespaceURI) == (object)(id3_Item))) {
                    // Value is kept as a raw string. No type conversion is applied, whatever the
                    // item stands for.
                    o.Value = Reader.Value;
                    paramsRead[1] = true;
                }
                else if (!IsXmlnsAttribute(Reader.Name)) {
                    // Attributes other than Name, Value and namespace declarations are reported
                    // and dropped.
                    UnknownNode((object)o, ":Name, :Value");
                }
            }
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations8 = 0;
            int readerCount8 = ReaderCount;
            // This loop runs only for a non-empty SimpleItem. Every child node is reported and
            // skipped, so nothing inside the element reaches the object.
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    UnknownNode((object)o, "");
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations8, ref readerCount8);
            }
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an AnalyticsEngineConfiguration. It has the same shape as
        /// Read81_RuleEngineConfiguration, with AnalyticsModule in place of Rule and Read56_Item
        /// for the Extension.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration Read57_AnalyticsEngineConfiguration(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    if (((object)(xsiType.Name) != (object)(id10_AnalyticsEngineConfiguration) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfiguration();
            Ion.Services.Web.OnVif.Common.Config[] a_0 = null;
            int ca_0 = 0;
            global::System.Xml.XmlAttribute[] a_1 = null;
            int ca_1 = 0;
            bool[] paramsRead = new bool[3];
            // Every non-xmlns attribute goes to AnyAttr, because this type has no named
            // attributes.
            while (Reader.MoveToNextAttribute()) {
                if (!IsXmlnsAttribute(Reader.Name)) {
                    global::System.Xml.XmlAttribute attr = (global::System.Xml.XmlAttribute)Document.ReadNode(Reader);
                    ParseWsdlArrayType(attr);
                    a_1 = (global::System.Xml.XmlAttribute[])EnsureArrayIndex((global::System.Array)a_1, ca_1, typeof(global::System.Xml.XmlAttribute)); a_1[ca_1++] = attr;
                }
            }
            o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_1, ca_1, typeof(global::System.Xml.XmlAttribute), true)));
            Reader.MoveToElement();
            if (Reader.IsEmptyElement) {
                Reader.Skip();
                o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
                o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_1, ca_1, typeof(global::System.Xml.XmlAttribute), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations9 = 0;
            int readerCount9 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // AnalyticsModule may repeat, and each one is parsed by the shared
                    // Read9_Config.
                    if (((object)(Reader.LocalName) == (object)(id23_AnalyticsModule) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        a_0 = ((Ion.Services.Web.OnVif.Common.Config[])(EnsureArrayIndex((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config))));
                        a_0[ca_0++] = Read9_Config(false, true);
                    }
                    else if (!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id13_Extension) && (object)(Reader.NamespaceURI) == (object)(id6_Item))) {
                        o.Extension = Read56_Item(false, true);
                        paramsRead[1] = true;
                    }
                    else {
                        UnknownNode((object)o, "http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                    }
                }
                else {
                    UnknownNode((object)o, "http://www.onvif.org/ver10/schema:AnalyticsModule, http://www.onvif.org/ver10/schema:Extension");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations9, ref readerCount9);
            }
            // AnalyticsModule becomes null when no module element was present, and otherwise an
            // array sized to the count.
            o.AnalyticsModule = ((Ion.Services.Web.OnVif.Common.Config[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(Ion.Services.Web.OnVif.Common.Config), true)));
            o.AnyAttr = ((global::System.Xml.XmlAttribute[])(ShrinkArray((global::System.Array)a_1, ca_1, typeof(global::System.Xml.XmlAttribute), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Reads an AnalyticsEngineConfigurationExtension. Its attributes are reported and dropped,
        /// and each child element is kept in Any.
        /// </summary>
        private Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension Read56_Item(bool isNullable, bool checkType) {
            System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
            bool isNull = false;
            if (isNullable) isNull = ReadNull();
            if (checkType) {
                if (((object)(xsiType) != null)) {
                    if (((object)(xsiType.Name) != (object)(id24_Item) || (object)(xsiType.Namespace) != (object)(id6_Item))) throw CreateUnknownTypeException(xsiType);
                }
            }
            if (isNull) return null;
            Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension o;
            o = new Ion.Services.Web.OnVif.Common.AnalyticsEngineConfigurationExtension();
            global::System.Xml.XmlElement[] a_0 = null;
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
                o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
                return o;
            }
            Reader.ReadStartElement();
            Reader.MoveToContent();
            int whileIterations10 = 0;
            int readerCount10 = ReaderCount;
            while (Reader.NodeType != System.Xml.XmlNodeType.EndElement && Reader.NodeType != System.Xml.XmlNodeType.None) {
                if (Reader.NodeType == System.Xml.XmlNodeType.Element) {
                    // Every child element is appended as a raw XmlElement, in document order.
                    a_0 = ((global::System.Xml.XmlElement[])(EnsureArrayIndex((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement))));
                    a_0[ca_0++] = ((global::System.Xml.XmlElement)ReadXmlNode(false));
                }
                else {
                    UnknownNode((object)o, "");
                }
                Reader.MoveToContent();
                CheckReaderCount(ref whileIterations10, ref readerCount10);
            }
            // Any is null when the extension had no child elements.
            o.Any = ((global::System.Xml.XmlElement[])(ShrinkArray((global::System.Array)a_0, ca_0, typeof(global::System.Xml.XmlElement), true)));
            ReadEndElement();
            return o;
        }

        /// <summary>
        /// Registers nothing. None of the types read here needs a read callback.
        /// </summary>
        protected override void InitCallbacks() {
        }

        /// <summary>
        /// Adds each name to the reader's NameTable. Add returns the instance that is already
        /// stored when the string is present, so these fields are the same objects the reader hands
        /// back as LocalName and NamespaceURI. This must run before Read84_Item, or every name
        /// comparison fails.
        /// </summary>
        protected override void InitIDs() {
            id3_Item = Reader.NameTable.Add(@"");
            id12_Rule = Reader.NameTable.Add(@"Rule");
            // id2_Item is the media WSDL namespace. Only the response element and its
            // Configurations children are matched against it.
            id2_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver20/media/wsdl");
            id7_token = Reader.NameTable.Add(@"token");
            id11_RuleEngineConfiguration = Reader.NameTable.Add(@"RuleEngineConfiguration");
            id19_SimpleItem = Reader.NameTable.Add(@"SimpleItem");
            id8_Name = Reader.NameTable.Add(@"Name");
            id16_Type = Reader.NameTable.Add(@"Type");
            id17_Parameters = Reader.NameTable.Add(@"Parameters");
            id5_VideoAnalyticsConfiguration = Reader.NameTable.Add(@"VideoAnalyticsConfiguration");
            id23_AnalyticsModule = Reader.NameTable.Add(@"AnalyticsModule");
            id4_Configurations = Reader.NameTable.Add(@"Configurations");
            id13_Extension = Reader.NameTable.Add(@"Extension");
            // id6_Item is the schema namespace. Every element below Configurations is matched
            // against it.
            id6_Item = Reader.NameTable.Add(@"http://www.onvif.org/ver10/schema");
            id10_AnalyticsEngineConfiguration = Reader.NameTable.Add(@"AnalyticsEngineConfiguration");
            // id24_Item and id14_Item are used only in the xsi:type checks of the two engine
            // extension readers.
            id24_Item = Reader.NameTable.Add(@"AnalyticsEngineConfigurationExtension");
            id22_Value = Reader.NameTable.Add(@"Value");
            id14_Item = Reader.NameTable.Add(@"RuleEngineConfigurationExtension");
            id9_UseCount = Reader.NameTable.Add(@"UseCount");
            id18_ItemList = Reader.NameTable.Add(@"ItemList");
            id20_ElementItem = Reader.NameTable.Add(@"ElementItem");
            id15_Config = Reader.NameTable.Add(@"Config");
            id21_ItemListExtension = Reader.NameTable.Add(@"ItemListExtension");
            // id1_Item is the root element name that Read84_Item requires.
            id1_Item = Reader.NameTable.Add(@"GetAnalyticsConfigurationsResponse");
        }
    }
}

#pragma warning restore 1591
